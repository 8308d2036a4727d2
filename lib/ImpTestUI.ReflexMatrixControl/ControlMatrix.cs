using System;
using System.Collections.Generic;

namespace ImpTestUI.ReflexMatrixControl
{
    /// <summary>
    /// A grid of cells of the reflex matrix view, one a row (stimulus) and column (level), each cell
    /// made by the matrix's creator when the cell is added.
    /// </summary>
    public class ControlMatrix<T>
        where T : class
    {
        private readonly List<List<T>> matrix = new List<List<T>>();
        private readonly Func<T> creator;
        private int numberOfColumns;

        public ControlMatrix(int row, int column, Func<T> creator)
        {
            this.creator = creator;
            numberOfColumns = Math.Max(column, 0);
            for (int r = 0; r < row; r++)
            {
                matrix.Add(NewRow());
            }
        }

        private List<T> NewRow()
        {
            var row = new List<T>(numberOfColumns);
            for (int c = 0; c < numberOfColumns; c++)
            {
                row.Add(creator());
            }
            return row;
        }

        public int GetNumberOfRows()
        {
            return matrix.Count;
        }

        public int GetNumberOfColumns()
        {
            return matrix.Count > 0 ? numberOfColumns : 0;
        }

        /// <summary>
        /// The cell of the row and column; null outside the grid.
        /// </summary>
        public T GetCell(int row, int column)
        {
            if (row < 0 || row >= matrix.Count || column < 0 || column >= matrix[row].Count)
            {
                return null;
            }
            return matrix[row][column];
        }

        /// <summary>
        /// Puts the item into the cell; outside the grid nothing happens.
        /// </summary>
        public void SetCell(int row, int column, T item)
        {
            if (row < 0 || row >= matrix.Count || column < 0 || column >= matrix[row].Count)
            {
                return;
            }
            matrix[row][column] = item;
        }

        public void AddRow()
        {
            matrix.Add(NewRow());
        }

        public void InsertRow(int index)
        {
            if (0 <= index && index <= matrix.Count)
            {
                matrix.Insert(index, NewRow());
            }
        }

        public void AddColumn()
        {
            InsertColumn(numberOfColumns);
        }

        public void InsertColumn(int index)
        {
            if (index < 0 || index > numberOfColumns)
            {
                return;
            }
            foreach (List<T> row in matrix)
            {
                row.Insert(index, creator());
            }
            numberOfColumns++;
        }

        /// <summary>
        /// Removes the row; its cells are given back for disposing.
        /// </summary>
        public List<T> DeleteRow(int index)
        {
            if (index < 0 || index >= matrix.Count)
            {
                return new List<T>();
            }
            List<T> removed = matrix[index];
            matrix.RemoveAt(index);
            return removed;
        }

        /// <summary>
        /// Removes the column; its cells are given back for disposing.
        /// </summary>
        public List<T> DeleteColumn(int index)
        {
            var removed = new List<T>();
            if (index < 0 || index >= numberOfColumns)
            {
                return removed;
            }
            foreach (List<T> row in matrix)
            {
                removed.Add(row[index]);
                row.RemoveAt(index);
            }
            numberOfColumns--;
            return removed;
        }

        /// <summary>
        /// Every cell, row by row.
        /// </summary>
        public IEnumerable<T> Cells()
        {
            foreach (List<T> row in matrix)
            {
                foreach (T cell in row)
                {
                    yield return cell;
                }
            }
        }

        /// <summary>
        /// The cells of the row.
        /// </summary>
        public IEnumerable<T> Row(int index)
        {
            return 0 <= index && index < matrix.Count ? matrix[index] : new List<T>();
        }

        /// <summary>
        /// Empties the grid.
        /// </summary>
        public void Clear()
        {
            matrix.Clear();
            numberOfColumns = 0;
        }
    }
}
