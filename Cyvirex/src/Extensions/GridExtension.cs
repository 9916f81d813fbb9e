/*
 * Fluent helpers for building Xamarin.Forms grids in code. AddChild validates the position and
 * span, sets the attached row and column properties, then adds the view. AddColumnDefinitions and
 * AddRowDefinitions parse short size strings into definitions and return the grid, so calls can be
 * chained.
 */
using System;
using Xamarin.Forms;

namespace Cyvirex.Extensions
{
    public static class GridExtension
    {
        /// <summary>
        /// Row and column must be non-negative, and the spans must be at least 1. The checks run
        /// before the view is touched, so an invalid call leaves the grid unchanged.
        /// </summary>
        public static void AddChild(this Grid grid, View view, int row = 0, int column = 0, int rowspan = 1, int colspan = 1)
        {
            if (row < 0)
                throw new ArgumentOutOfRangeException(nameof(row));
            if (column < 0)
                throw new ArgumentOutOfRangeException(nameof(column));
            if (rowspan <= 0)
                throw new ArgumentOutOfRangeException(nameof(rowspan));
            if (colspan <= 0)
                throw new ArgumentOutOfRangeException(nameof(colspan));

            if (view == null)
                throw new ArgumentNullException(nameof(view));

            // The attached properties are set before the child is added, so the grid places the
            // view in its cell as soon as it joins Children.
            Grid.SetRow(view, row);
            Grid.SetRowSpan(view, rowspan);

            Grid.SetColumn(view, column);
            Grid.SetColumnSpan(view, colspan);

            grid.Children.Add(view);
        }




        /// <summary>
        /// Each entry becomes one column: "Auto" gives an auto width, "*" gives one star, "3*"
        /// gives three stars, and "50" gives 50 absolute units. For example, ("Auto","2*","50")
        /// yields three columns. An entry that does not parse, such as "abc", adds nothing, which
        /// shifts the indices of later columns. Null or an empty list adds a single star column.
        /// </summary>
        public static Grid AddColumnDefinitions(this Grid grid, params string[] columnDefinitions)
        {
            if (columnDefinitions == null || columnDefinitions.Length < 1)
            {
                grid.ColumnDefinitions.Add(new ColumnDefinition() { Width = GridLength.Star });
                return grid;
            }
            foreach (var item in columnDefinitions)
            {
                // The comparison is case-sensitive; "auto" falls through to the numeric parse,
                // fails, and is skipped.
                if (item.Equals("Auto"))
                {
                    grid.ColumnDefinitions.Add(new ColumnDefinition() { Width = GridLength.Auto });
                    continue;
                }
                if (item.Contains("*"))
                {
                    // Every asterisk is removed, so "2**" is read as 2 stars.
                    string starSizeStr = item.Replace("*", string.Empty);
                    if (starSizeStr.Equals(string.Empty))
                    {
                        grid.ColumnDefinitions.Add(new ColumnDefinition() { Width = GridLength.Star });
                        continue;
                    }
                    if (int.TryParse(starSizeStr, out int starSize))
                        grid.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(starSize, GridUnitType.Star) });
                }
                else
                {
                    if (int.TryParse(item, out int colSize))
                        grid.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(colSize) });
                }
            }
            return grid;
        }
        /// <summary>
        /// Mirrors AddColumnDefinitions for rows, with the same parsing, the same skipping of
        /// unparseable entries and the same single star row when no entries are given.
        /// </summary>
        public static Grid AddRowDefinitions(this Grid grid, params string[] rowDefinitions)
        {
            if (rowDefinitions == null || rowDefinitions.Length < 1)
            {
                grid.RowDefinitions.Add(new RowDefinition() { Height = GridLength.Star });
                return grid;
            }
            foreach (var item in rowDefinitions)
            {
                if (item.Equals("Auto"))
                {
                    grid.RowDefinitions.Add(new RowDefinition() { Height = GridLength.Auto });
                    continue;
                }
                if (item.Contains("*"))
                {
                    string starSizeStr = item.Replace("*", string.Empty);
                    if (starSizeStr.Equals(string.Empty))
                    {
                        grid.RowDefinitions.Add(new RowDefinition() { Height = GridLength.Star });
                        continue;
                    }
                    if (int.TryParse(starSizeStr, out int starSize))
                        grid.RowDefinitions.Add(new RowDefinition() { Height = new GridLength(starSize, GridUnitType.Star) });
                }
                else
                {
                    if (int.TryParse(item, out int rowSize))
                        grid.RowDefinitions.Add(new RowDefinition() { Height = new GridLength(rowSize) });
                }
            }
            return grid;
        }
    }
}
