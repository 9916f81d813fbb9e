/*
 * Times a fixed square-root loop and a fixed number of DB1 count queries, turns each into
 * operations per millisecond, and upserts both into the Perf row. CPUSpeed and DatabaseSpeed stay
 * zero until PopulateMetrics runs.
 */
using System;
using System.Diagnostics;
using Cyvirex.Services.BaseDbServices;
using Cyvirex.Tables.DB1;

namespace Cyvirex.Services.PerformanceServices
{
    /// <summary>
    /// Measures how fast the device computes and reads its database, in operations per millisecond,
    /// and keeps the last measure in the Perf row of DB1.
    /// </summary>
    public class PerformanceService
    {
        const int CpuLoops = 200000;
        const int DbReads = 50;

        readonly Database1Service _database1Service;

        public PerformanceService(Database1Service database1Service)
        {
            _database1Service = database1Service;
        }

        public double CPUSpeed { get; private set; }
        public double DatabaseSpeed { get; private set; }

        public void PopulateMetrics()
        {
            var stopwatch = Stopwatch.StartNew();
            var sum = 0d;
            for (var i = 1; i <= CpuLoops; i++)
                sum += Math.Sqrt(i);
            CPUSpeed = PerMillisecond(CpuLoops, stopwatch);

            stopwatch.Restart();
            for (var i = 0; i < DbReads; i++)
                _database1Service.FindCount<Perf>();
            DatabaseSpeed = PerMillisecond(DbReads, stopwatch);

            // The fixed PerfId of 1 makes every run overwrite the same single row.
            _ = _database1Service.Upsert(new Perf { PerfId = 1, CPUSpeed = CPUSpeed, DatabaseSpeed = DatabaseSpeed });
        }

        /// <summary>
        /// For example, 200000 loops in 40 ms gives 5000; a zero elapsed time is floored to 0.001
        /// ms, giving 200000000 instead of infinity.
        /// </summary>
        static double PerMillisecond(int count, Stopwatch stopwatch) =>
            Math.Round(count / Math.Max(stopwatch.Elapsed.TotalMilliseconds, 0.001), 2);
    }
}
