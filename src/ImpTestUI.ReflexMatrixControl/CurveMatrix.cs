using ZALNERO.Common.IaGraph;
using System;
using System.Collections.Generic;

namespace ImpTestUI.ReflexMatrixControl
{
    /// <summary>
    /// This matrix is store the curve references
    /// </summary>
    class CurveMatrix
    {
        /// <summary>
        /// The list of curve data points
        /// </summary>
        private List<List<Curve>> matrix;

        /// <summary>
        /// Every cell starts as null until AddCurve stores a curve in it.
        /// </summary>
        public CurveMatrix(int row, int column)
        {
            InitMatrix(row, column);
        }

        public CurveMatrix()
        {
            InitMatrix(10, 10);
        }

        /// <summary>
        /// Initialize the matrix
        /// </summary>
        private void InitMatrix(int row, int column)
        {
            matrix = new List<List<Curve>>(row);
            for (int row_idx = 0; row_idx < row; row_idx++)
            {
                matrix.Add(new List<Curve>(column));
                for (int column_idx = 0; column_idx < column; column_idx++)
                {
                    matrix[row_idx].Add(null);
                }
            }
        }

        /// <summary>
        /// Insert at the desired row
        /// </summary>
        /// <param name="index">The row index</param>
        public void InsertRow(int index)
        {
            if (0 <= index && index < matrix.Count)
            {
                int numberOfColumn = matrix[index].Count;
                // The new row is given room for the current width before it is filled with nulls.
                matrix.Insert(index, new List<Curve>(numberOfColumn));
                for (int column_idx = 0; column_idx < numberOfColumn; column_idx++)
                {
                    matrix[index].Add(null);
                }
            }
        }

        /// <summary>
        /// Add row to the end matrix
        /// </summary>
        public void AddRow()
        {
            // Row 0 gives the width of the new row; on an empty grid the new row has no columns.
            int numberOfColumn = 0 < matrix.Count ? matrix[0].Count : 0;
            matrix.Add(new List<Curve>(numberOfColumn));
            for (int column_idx = 0; column_idx < numberOfColumn; column_idx++)
            {
                matrix[matrix.Count - 1].Add(null);
            }
        }

        /// <summary>
        /// Insert at the desired column
        /// </summary>
        /// <param name="index">The column index</param>
        public void InsertColumn(int index)
        {
            if (0 < matrix.Count && 0 <= index && index < matrix[0].Count)
            {
                foreach (List<Curve> row in matrix)
                {
                    // Each new cell is null, so later code that reads curves from this column must
                    // handle null.
                    row.Insert(index, null);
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
                foreach (List<Curve> row in matrix)
                {
                    row.Add(null);
                }
            }
        }

        /// <summary>
        /// Delete the desired column
        /// </summary>
        /// <param name="index">The column index</param>
        public void DeleteColumn(int index)
        {
            if (0 < matrix.Count && 0 <= index && index < matrix[0].Count)
            {
                foreach (List<Curve> row in matrix)
                {
                    // The cell is set to null before it is removed; the removal alone already
                    // drops the reference from the grid.
                    row[index] = null;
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
            if (0 < matrix.Count && 0 <= index && index < matrix.Count)
            {
                // Each cell in the row is set to null before the row itself is removed from the
                // grid.
                for (int column_idx = 0; column_idx < matrix[index].Count; column_idx++)
                {
                    matrix[index][column_idx] = null;
                }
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
        /// Return the desired column
        /// </summary>
        /// <param name="index">The index of the column</param>
        /// <returns>The desired column as a list, If the index is not exist return null</returns>
        public List<Curve> GetColumn(int index)
        {
            // The result is a new list holding the same curve references, and cells with no curve
            // appear as null.
            if (0 <= index && 0 < matrix.Count && index < matrix[0].Count)
            {
                List<Curve> column = new List<Curve>(10);
                for (int row_idx = 0; row_idx < matrix.Count; row_idx++)
                {
                    column.Add(matrix[row_idx][index]);
                }
                return column;
            }

            return null;
        }

        /// <summary>
        /// Return the desired row
        /// </summary>
        /// <param name="index">The index of the row</param>
        /// <returns>The desired row as a list, If the index is not exist return null</returns>
        public List<Curve> GetRow(int index)
        {
            if (0 <= index && index < matrix.Count)
            {
                List<Curve> row = new List<Curve>(10);
                for (int column_idx = 0; column_idx < matrix[0].Count; column_idx++)
                {
                    row.Add(matrix[index][column_idx]);
                }
                return row;
            }

            return null;
        }

        /// <summary>
        /// Get the desired curve data reference
        /// </summary>
        /// <param name="row">The row of the data in the matrix</param>
        /// <param name="column">The column of the data int the matrix</param>
        /// <returns>Reference of the curve</returns>
        public Curve GetCurve(int row, int column)
        {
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
        /// Clear the matrix and delete all data references
        /// </summary>
        public void DeleteAllCurveRef()
        {
            // The cells are set to null before the row lists and the outer list are emptied, which
            // leaves 0 rows.
            foreach (List<Curve> row in matrix)
            {
                for (int column_idx = 0; column_idx < row.Count; column_idx++)
                {
                    row[column_idx] = null;
                }
                row.Clear();
            }
            matrix.Clear();
        }

        /// <summary>
        /// Clear all the data points, but keep the curves
        /// </summary>
        public void ClearCurve()
        {
            foreach (List<Curve> row in matrix)
            {
                // Only the data in each curve is cleared, and the curves stay in the grid; null
                // cells are skipped.
                foreach (Curve column in row)
                {
                    if (column != null)
                    {
                        column.DataList.Clear();
                    }
                }
            }
        }

        /// <summary>
        /// Clear the curves in the row
        /// </summary>
        /// <param name="rowIndex">The row index</param>
        public void ClearCurves(int rowIndex)
        {
            // An out of range row index is ignored, and null cells in the row are skipped.
            if (0 <= rowIndex && rowIndex < matrix.Count)
            {
                List<Curve> row = matrix[rowIndex];

                foreach (Curve curve in row)
                {
                    if (curve != null)
                    {
                        curve.DataList.Clear();
                    }
                }
            }
        }

        /// <summary>
        /// Add a reference to the matrix
        /// </summary>
        /// <param name="curve">The curve reference</param>
        /// <param name="row">The row of the data in the matrix</param>
        /// <param name="column">The column of the data int the matrix</param>
        public void AddCurve(Curve curve, int row, int column)
        {
            // Any curve already in the cell is replaced, and an index outside the grid is ignored
            // without an error.
            if (0 <= row && row < matrix.Count)
            {
                if (0 <= column && column < matrix[0].Count)
                {
                    matrix[row][column] = curve;
                }
            }
        }
    }
}
