/*
 * Wraps one shared SQLite connection so that table creation, schema checks, row changes, raw SQL
 * and queries report failures instead of throwing them. Each catch starts a crash report without
 * awaiting it and returns at once with 0, false, true, null or default, so callers cannot tell a
 * failure from a real empty or zero result. Every method uses the Database connection set up by
 * the constructors. Only the multi-statement RunExecute overloads open a transaction and take the
 * _locker object that the constructor also uses.
 */
using Cyvirex.Services.CrashServices;
using Cyvirex.Tables;
using SQLite;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using Xamarin.Essentials;

namespace Cyvirex.Services.DatabaseServices
{
    public partial class DatabaseService
    {
        /// <summary>
        /// Every wrapper below reports failures to the crash service and returns a neutral value
        /// instead of throwing.
        /// </summary>
        public CreateTableResult CreateTable<T>() where T : DatabaseTable
        {
            try
            {
                return Database.CreateTable(typeof(T));
            }
            catch (Exception ex)
            {
                // The task from RegisterCrash is not awaited, and ConfigureAwait only wraps it, so
                // CreateTable returns straight away while the upload, alert and error tracking go
                // on in the background. The same applies to every catch below.
                _crashService.RegisterCrash("DatabaseDDL.cs:CreateTable", ex).ConfigureAwait(false);
                // Reports Created even on failure, so callers cannot tell a failed create from a
                // real one.
                return CreateTableResult.Created;
            }
        }

        public bool TableColumnExists(string table, string column)
        {
            try
            {
                // string.Equals compares ordinally and is case-sensitive, so a column stored as
                // "Name" does not match "name". A table with no such name gives an empty info
                // list, so the result is false rather than an error.
                return Database.GetTableInfo(table).Any(x => x.Name.Equals(column));
            }
            catch (Exception ex)
            {
                _crashService.RegisterCrash("DatabaseDDL.cs:TableColumnExists", ex).ConfigureAwait(false);
                return false;
            }
        }

        public bool TableColumnMissing(string table, string column)
        {
            try
            {
                // On success this is the exact negation of TableColumnExists. Only the failure
                // value differs: true here, false there.
                return !Database.GetTableInfo(table).Any(x => x.Name.Equals(column));
            }
            catch (Exception ex)
            {
                _crashService.RegisterCrash("DatabaseDDL.cs:TableColumnMissing", ex).ConfigureAwait(false);
                // A failed lookup counts as missing, so a needed migration is not skipped.
                return true;
            }
        }

        public bool TableExists<T>() where T : DatabaseTable
        {
            try
            {
                // Matches the table by the class name of T, so this assumes no table attribute
                // renames it.
                return !string.IsNullOrWhiteSpace(Database.ExecuteScalar<string>("SELECT name FROM sqlite_master WHERE type = 'table' AND name = ?", typeof(T).Name));
            }
            catch (Exception ex)
            {
                _crashService.RegisterCrash("DatabaseDDL.cs:TableExists", ex).ConfigureAwait(false);
                return false;
            }
        }

        public bool TableMissing<T>() where T : DatabaseTable
        {
            try
            {
                // ExecuteScalar gives null when no row matches, and IsNullOrWhiteSpace turns that
                // into true.
                return string.IsNullOrWhiteSpace(Database.ExecuteScalar<string>("SELECT name FROM sqlite_master WHERE type = 'table' AND name = ?", typeof(T).Name));
            }
            catch (Exception ex)
            {
                _crashService.RegisterCrash("DatabaseDDL.cs:TableMissing", ex).ConfigureAwait(false);
                // A failed lookup counts as missing, so a missing table is not skipped.
                return true;
            }
        }
    }

    public partial class DatabaseService
    {
        public int Insert<T>(T entity) where T : DatabaseTable
        {
            try
            {
                // sqlite-net returns the number of rows inserted and writes any auto-increment key
                // back into entity. On failure the 0 returned below stands for "nothing inserted".
                return Database.Insert(entity);
            }
            catch (Exception ex)
            {
                _crashService.RegisterCrash("DatabaseDML.cs:Insert", ex).ConfigureAwait(false);
                return 0;
            }
        }

        public int Delete<T>(int id) where T : DatabaseTable
        {
            try
            {
                // Deletes by primary key value. A result of 0 means either that no row had that
                // key or that the delete failed.
                return Database.Delete<T>(id);
            }
            catch (Exception ex)
            {
                _crashService.RegisterCrash("DatabaseDML.cs:Delete", ex).ConfigureAwait(false);
                return 0;
            }
        }

        public int Delete<T>(string id) where T : DatabaseTable
        {
            try
            {
                return Database.Delete<T>(id);
            }
            catch (Exception ex)
            {
                _crashService.RegisterCrash("DatabaseDML.cs:Delete", ex).ConfigureAwait(false);
                return 0;
            }
        }

        public int Delete<T>(T entity) where T : DatabaseTable
        {
            try
            {
                // The row is chosen by the entity's primary key value; its other fields play no
                // part.
                return Database.Delete(entity);
            }
            catch (Exception ex)
            {
                _crashService.RegisterCrash("DatabaseDML.cs:Delete", ex).ConfigureAwait(false);
                return 0;
            }
        }

        public int DeleteAll<T>() where T : DatabaseTable
        {
            try
            {
                // Empties the table but leaves it in place. The result is the number of rows
                // removed, so 0 also covers an already empty table.
                return Database.DeleteAll<T>();
            }
            catch (Exception ex)
            {
                _crashService.RegisterCrash("DatabaseDML.cs:DeleteAll", ex).ConfigureAwait(false);
                return 0;
            }
        }

        public int Update<T>(T entity) where T : DatabaseTable
        {
            try
            {
                // The row is matched by primary key, so 0 means either that no row matched or that
                // the update failed.
                return Database.Update(entity);
            }
            catch (Exception ex)
            {
                _crashService.RegisterCrash("DatabaseDML.cs:Update", ex).ConfigureAwait(false);
                return 0;
            }
        }

        /// <summary>
        /// Update comes first; when no row matches its primary key, 0 rows are affected and the row
        /// is inserted. An insert that collides after a zero update is caught and gives 0.
        /// </summary>
        public int Upsert<T>(T entity) where T : DatabaseTable
        {
            try
            {
                var rows = Database.Update(entity);
                // Example: an entity with key 5 and no stored row 5 gives Update 0, then Insert 1,
                // so Upsert returns 1. An existing row 5 gives Update 1, and no insert runs.
                if (rows == 0)
                {
                    rows = Database.Insert(entity);
                }
                return rows;
            }
            catch (Exception ex)
            {
                _crashService.RegisterCrash("DatabaseDML.cs:Upsert", ex).ConfigureAwait(false);
                return 0;
            }
        }
    }

    public partial class DatabaseService
    {
        // Database Execute Methods
        // return value is number of rows affected

        public int Execute(string s, params object[] parameters)
        {
            try
            {
                // Parameters bind in order to the ? placeholders in s. On failure, s itself is
                // passed as the report's text, so the failing SQL shows up in the crash report.
                return Database.Execute(s, parameters);
            }
            catch (Exception ex)
            {
                _crashService.RegisterCrash("DatabaseExecute.cs:DatabaseExecuteParams", ex, 0, 0, s).ConfigureAwait(false);
                return 0;
            }
        }

        public T ExecuteScalar<T>(string s, params object[] parameters)
        {
            try
            {
                return Database.ExecuteScalar<T>(s, parameters);
            }
            catch (Exception ex)
            {
                _crashService.RegisterCrash("DatabaseExecute.cs:DatabaseExecuteScalarParams", ex, 0, 0, s).ConfigureAwait(false);
                // default is null for reference types and 0 for numbers, so a failed scalar such
                // as a count reads the same as a real zero.
                return default;
            }
        }

        public int RunExecute(string s)
        {
            try
            {
                // No parameters are bound, so any values must already be written into the SQL
                // text.
                return Database.Execute(s);
            }
            catch (Exception ex)
            {
                _crashService.RegisterCrash("DatabaseExecute.cs:DBRunExecute", ex, 0, 0, s).ConfigureAwait(false);
                return 0;
            }
        }

        /// <summary>
        /// The statements run as one transaction, so all changes apply or none do. Counts are those
        /// reached before a failure; later ones stay 0.
        /// </summary>
        public (int, int) RunExecute(string s1, string s2)
        {
            // Example: if s1 changes 3 rows and s2 throws, the result is (3, 0), even though the
            // rollback has undone those 3 rows.
            int rc1 = 0, rc2 = 0;
            // The transaction starts before the try and before the lock, so an exception from
            // starting it goes to the caller rather than to the crash report.
            Database.BeginTransaction();
            try
            {
                // The lock stops other multi-statement batches in this service from running on the
                // shared connection at the same time. The single-statement wrappers do not take
                // it.
                lock (_locker)
                {
                    rc1 = Database.Execute(s1);
                    rc2 = Database.Execute(s2);
                    // Commit ends the transaction begun above; a failure rolls it back instead.
                    Database.Commit();
                }
            }
            catch (Exception e)
            {
                Database.Rollback();
                // All the statements are joined into one text, each tagged "SQL=", so the report
                // shows the whole batch that was rolled back.
                _crashService.RegisterCrash("SQLExecute.cs:DBRunExecute", e, 0, 0, "SQL=" + s1 + ":SQL=" + s2).ConfigureAwait(false);
            }
            return (rc1, rc2);
        }

        public (int, int, int) RunExecute(string s1, string s2, string s3)
        {
            int rc1 = 0, rc2 = 0, rc3 = 0;
            // Same pattern as the two-statement overload: one transaction, counts left at 0 after
            // a failure, and the full batch in the report.
            Database.BeginTransaction();
            try
            {
                lock (_locker)
                {
                    rc1 = Database.Execute(s1);
                    rc2 = Database.Execute(s2);
                    rc3 = Database.Execute(s3);
                    Database.Commit();
                }
            }
            catch (Exception e)
            {
                Database.Rollback();
                _crashService.RegisterCrash("SQLExecute.cs:DBRunExecute", e, 0, 0, "SQL=" + s1 + ":SQL=" + s2 + ":SQL=" + s3).ConfigureAwait(false);
            }
            return (rc1, rc2, rc3);
        }

        public (int, int, int, int) RunExecute(string s1, string s2, string s3, string s4)
        {
            int rc1 = 0, rc2 = 0, rc3 = 0, rc4 = 0;
            // Same pattern again, with four statements committed or rolled back together.
            Database.BeginTransaction();
            try
            {
                lock (_locker)
                {
                    rc1 = Database.Execute(s1);
                    rc2 = Database.Execute(s2);
                    rc3 = Database.Execute(s3);
                    rc4 = Database.Execute(s4);
                    Database.Commit();
                }
            }
            catch (Exception e)
            {
                Database.Rollback();
                _crashService.RegisterCrash("SQLExecute.cs:DBRunExecute", e, 0, 0, "SQL=" + s1 + ":SQL=" + s2 + ":SQL=" + s3 + ":SQL=" + s4).ConfigureAwait(false);
            }
            return (rc1, rc2, rc3, rc4);
        }

        public (int, int, int, int, int) RunExecute(string s1, string s2, string s3, string s4, string s5)
        {
            int rc1 = 0, rc2 = 0, rc3 = 0, rc4 = 0, rc5 = 0;
            // Same pattern, with five statements; for example, a failure in s4 gives (rc1, rc2,
            // rc3, 0, 0) after rollback.
            Database.BeginTransaction();
            try
            {
                lock (_locker)
                {
                    rc1 = Database.Execute(s1);
                    rc2 = Database.Execute(s2);
                    rc3 = Database.Execute(s3);
                    rc4 = Database.Execute(s4);
                    rc5 = Database.Execute(s5);

                    Database.Commit();
                }
            }
            catch (Exception e)
            {
                Database.Rollback();
                _crashService.RegisterCrash("SQLExecute.cs:DBRunExecute", e, 0, 0, "SQL=" + s1 + ":SQL=" + s2 + ":SQL=" + s3 + ":SQL=" + s4 + ":SQL=" + s5).ConfigureAwait(false);
            }
            return (rc1, rc2, rc3, rc4, rc5);
        }
    }

    public partial class DatabaseService
    {
        /// <summary>
        /// The list is built here so the query runs inside the try. On error this returns null, not
        /// an empty list, so callers must check for null.
        /// </summary>
        public IEnumerable<T> Find<T>(Expression<Func<T, bool>> predicate) where T : new()
        {
            try
            {
                // sqlite-net translates the predicate into SQL. A predicate it cannot translate
                // throws while the list is built, and so ends up as null here.
                return Database.Table<T>().Where(predicate).ToList();
            }
            catch (Exception ex)
            {
                _crashService.RegisterCrash("DatabaseFind.cs:Find", ex).ConfigureAwait(false);
                return null;
            }
        }

        public IEnumerable<T> Find<T>() where T : new()
        {
            try
            {
                // Loads every row of the table into memory at once.
                return Database.Table<T>().ToList();
            }
            catch (Exception ex)
            {
                _crashService.RegisterCrash("DatabaseFind.cs:Find", ex).ConfigureAwait(false);
                return null;
            }
        }

        public int FindCount<T>() where T : new()
        {
            try
            {
                // sqlite-net runs this as a SQL count, so no rows are loaded.
                return Database.Table<T>().Count();
            }
            catch (Exception ex)
            {
                _crashService.RegisterCrash("DatabaseFind.cs:FindCount", ex).ConfigureAwait(false);
                // A 0 here cannot be told apart from a real empty table.
                return 0;
            }
        }

        public T FindSingle<T>() where T : new()
        {
            try
            {
                // Returns the first row of the table, or the default value when the table is
                // empty.
                return Database.FindWithQuery<T>("SELECT * FROM " + typeof(T).Name);
            }
            catch (Exception ex)
            {
                _crashService.RegisterCrash("DatabaseFind.cs:FindSingle", ex).ConfigureAwait(false);
                return default;
            }
        }

        public T FindSingle<T>(string s) where T : new()
        {
            try
            {
                // s must be a complete query. Only the first row it yields is mapped to T, and
                // default comes back when it yields none.
                return Database.FindWithQuery<T>(s);
            }
            catch (Exception ex)
            {
                _crashService.RegisterCrash("DatabaseFind.cs:FindSingle", ex, 0, 0, s).ConfigureAwait(false);
                return default;
            }
        }

        public T FindSingle<T>(string s, params object[] parameters) where T : new()
        {
            try
            {
                return Database.FindWithQuery<T>(s, parameters);
            }
            catch (Exception ex)
            {
                // Only the SQL text goes into the report; the parameter values are not included.
                _crashService.RegisterCrash("DatabaseFind.cs:FindSingle", ex, 0, 0, s).ConfigureAwait(false);
                return default;
            }
        }
    }

    public partial class DatabaseService
    {
        /// <summary>
        /// Returns null on error; callers must check before they enumerate.
        /// </summary>
        public IEnumerable<T> Query<T>(string s) where T : new()
        {
            try
            {
                // sqlite-net returns a list that has already been filled, so the query has run,
                // and any error has been caught, before this returns.
                return Database.Query<T>(s);
            }
            catch (Exception ex)
            {
                _crashService.RegisterCrash("DatabaseQuery.cs:Query", ex, 0, 0, s).ConfigureAwait(false);
                return null;
            }
        }

        public IEnumerable<T> Query<T>(string s, params object[] parameters) where T : new()
        {
            try
            {
                // Parameters bind in order to the ? placeholders. As in the overload above, only s
                // goes into a crash report.
                return Database.Query<T>(s, parameters);
            }
            catch (Exception ex)
            {
                _crashService.RegisterCrash("DatabaseQuery.cs:Query", ex, 0, 0, s).ConfigureAwait(false);
                return null;
            }
        }
    }
}
