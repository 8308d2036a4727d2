using System;
using System.Collections.Generic;
using System.Linq;

namespace ImpTestUI.ReflexMatrixControl
{
    /// <summary>
    /// This matrix is contain the device imittance data points
    /// </summary>
    public class DataMatrix
    {
        /// <summary>
        /// The list of lists what store the imittance data points
        /// </summary>
        private List<List<ReflexData>> matrix;

        /// <summary>
        /// Every cell starts with its own new ReflexData, so no cell is null after setup.
        /// </summary>
        public DataMatrix(int row, int column)
        {
            InitMatrix(row, column);
        }

        public DataMatrix()
        {
            InitMatrix(10, 10);
        }

        /// <summary>
        /// Initialize the matrix
        /// </summary>
        private void InitMatrix(int row, int column)
        {
            matrix = new List<List<ReflexData>>(row);
            for (int row_idx = 0; row_idx < row; row_idx++)
            {
                matrix.Add(new List<ReflexData>(column));
                for (int column_idx = 0; column_idx < column; column_idx++)
                {
                    matrix[row_idx].Add(new ReflexData());
                }
            }
        }

        /// <summary>
        /// Insert at the desired row
        /// </summary>
        /// <param name="index">The row index</param>
        public void InsertRow(int index)
        {
            // Row 0 is refused here, unlike in the other grids, so this method cannot insert
            // before the first row.
            if (0 < index && index < matrix.Count)
            {
                int numberOfColumn = matrix[index].Count;
                matrix.Insert(index, new List<ReflexData>());
                for (int column_idx = 0; column_idx < numberOfColumn; column_idx++)
                {
                    matrix[index].Add(new ReflexData());
                }
            }
        }

        /// <summary>
        /// Add row to the end matrix
        /// </summary>
        public void AddRow()
        {
            matrix.Add(new List<ReflexData>());
            // Row 0 is read after the add, so on an empty grid the new row becomes row 0 and has
            // no cells.
            int numberOfColumn = matrix[0].Count;
            for (int column_idx = 0; column_idx < numberOfColumn; column_idx++)
            {
                matrix[matrix.Count - 1].Add(new ReflexData());
            }
        }

        /// <summary>
        /// Insert at the desired column
        /// </summary>
        /// <param name="index">The column index</param>
        public void InsertColumn(int index)
        {
            // Column 0 and the index equal to the width are both refused, so only inner positions
            // accept a new column.
            if (0 < matrix.Count && 0 < index && index < matrix[0].Count)
            {
                foreach (List<ReflexData> row in matrix)
                {
                    row.Insert(index, new ReflexData());
                }
            }
        }

        /// <summary>
        /// Add new column to the end of matrix
        /// </summary>
        public void AddColumn()
        {
            if (0 < matrix.Count)
            {
                foreach (List<ReflexData> row in matrix)
                {
                    row.Add(new ReflexData());
                }
            }
        }

        /// <summary>
        /// Delete the desired column
        /// </summary>
        /// <param name="index">The column index</param>
        public void DeleteColumn(int index)
        {
            // Column 0 is refused here, so the first column is never removed by this method.
            if (0 < matrix.Count && 0 < index && index < matrix[0].Count)
            {
                foreach (List<ReflexData> row in matrix)
                {
                    row.RemoveAt(index);
                }
            }
        }

        /// <summary>
        /// Delete the desired row
        /// </summary>
        /// <param name="index">The row index</param>
        public void DeleteRow(int index)
        {
            // Row 0 is refused here, so the first row is never removed by this method.
            if (0 < matrix.Count && 0 < index && index < matrix.Count)
            {
                matrix.RemoveAt(index);
            }
        }

        /// <summary>
        /// Get the number of rows
        /// </summary>
        /// <returns>Number of row</returns>
        public int GetNumberOfRows()
        {
            return matrix.Count;
        }

        /// <summary>
        /// Get the number of columns
        /// </summary>
        /// <returns>Number of columns</returns>
        public int GetNumberOfColumns()
        {
            if (0 < matrix.Count)
            {
                return matrix[0].Count;
            }

            return 0;
        }

        /// <summary>
        /// Get the desired data point reference
        /// </summary>
        /// <param name="row">The row of the data in the matrix</param>
        /// <param name="column">The column of the data int the matrix</param>
        /// <returns>Reference of the data point</returns>
        public ReflexData GetReflexData(int row, int column)
        {
            // The column bound comes from row 0, and out of range input returns null.
            if (0 <= row && row < matrix.Count)
            {
                if (0 <= column && column < matrix[0].Count)
                {
                    return matrix[row][column];
                }
            }

            return null;
        }

        /// <summary>
        /// Clear the matrix
        /// </summary>
        public void Clear()
        {
            // The loop variable is a row of the grid, not a column; each row is emptied and then
            // the grid is left with 0 rows.
            foreach(List<ReflexData> column in matrix)
            {
                column.Clear();
            }
            matrix.Clear();
        }
    }
}
