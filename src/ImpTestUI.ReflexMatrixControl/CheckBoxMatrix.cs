using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace ImpTestUI.ReflexMatrixControl
{
    /// <summary>
    /// This matrix is contain the check boxes
    /// </summary>
    class CheckBoxMatrix
    {
        /// <summary>
        /// The list of checkboxes
        /// </summary>
        private List<List<CheckBox>> matrix;

        /// <summary>
        /// Builds a row by column grid with a new check box in every cell, so every row starts with
        /// the same length.
        /// </summary>
        public CheckBoxMatrix(int row, int column)
        {
            InitMatrix(row, column);
        }

        public CheckBoxMatrix()
        {
            // The default grid is 10 rows by 10 columns.
            InitMatrix(10, 10);
        }

        /// <summary>
        /// Initialize the matrix
        /// </summary>
        private void InitMatrix(int row, int column)
        {
            // The grid is a list of rows, and each row is a list of cells, so a cell is read as
            // matrix[row][column].
            matrix = new List<List<CheckBox>>(row);
            for (int row_idx = 0; row_idx < row; row_idx++)
            {
                matrix.Add(new List<CheckBox>(column));
                for (int column_idx = 0; column_idx < column; column_idx++)
                {
                    matrix[row_idx].Add(new CheckBox());
                }
            }
        }

        /// <summary>
        /// Insert at the desired row
        /// </summary>
        /// <param name="index">The row index</param>
        public void InsertRow(int index)
        {
            // Only an existing row index is accepted, so this cannot append; AddRow appends, and
            // an empty grid ignores this call.
            if (0 <= index && index < matrix.Count)
            {
                // The width is read before the insert, because the insert shifts the old row at
                // this index down by one.
                int numberOfColumn = matrix[index].Count;
                matrix.Insert(index, new List<CheckBox>());
                for (int column_idx = 0; column_idx < numberOfColumn; column_idx++)
                {
                    matrix[index].Add(new CheckBox());
                }
            }
        }

        /// <summary>
        /// Add row to the end matrix
        /// </summary>
        public void AddRow()
        {
            // The width is read from row 0 after the add, so on an empty grid the new row is row 0
            // and stays with no cells.
            matrix.Add(new List<CheckBox>());
            int numberOfColumn = matrix[0].Count;
            for (int column_idx = 0; column_idx < numberOfColumn; column_idx++)
            {
                matrix[matrix.Count - 1].Add(new CheckBox());
            }
        }

        /// <summary>
        /// Insert at the desired column
        /// </summary>
        /// <param name="index">The column index</param>
        public void InsertColumn(int index)
        {
            // An index equal to the width is refused, so AddColumn is the only way to append a
            // column.
            if (0 < matrix.Count && 0 <= index && index < matrix[0].Count)
            {
                foreach (List<CheckBox> row in matrix)
                {
                    row.Insert(index, new CheckBox());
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
                foreach (List<CheckBox> row in matrix)
                {
                    row.Add(new CheckBox());
                }
            }
        }

        /// <summary>
        /// Delete the desired column
        /// </summary>
        /// <param name="index">The column index</param>
        public void DeleteColumn(int index)
        {
            // Every row loses the same cell, which keeps all rows the same width.
            if (0 < matrix.Count && 0 <= index && index < matrix[0].Count)
            {
                foreach (List<CheckBox> row in matrix)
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
            // The first test is already implied by the last two and changes nothing.
            if (0 < matrix.Count && 0 <= index && index < matrix.Count)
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
            // The width is taken from row 0 and relies on every row having the same length; an
            // empty grid reports 0.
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
        public List<CheckBox> GetColumn(int index)
        {
            // The result is a new list holding the same check box references, so a change to the
            // list does not change the grid.
            if (0 <= index && 0 < matrix.Count && index < matrix[0].Count)
            {
                List<CheckBox> column = new List<CheckBox>(10);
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
        public List<CheckBox> GetRow(int index)
        {
            // The row length is taken from row 0 rather than from this row, so it relies on all
            // rows having the same width.
            if (0 <= index && index < matrix.Count)
            {
                List<CheckBox> row = new List<CheckBox>(10);
                for (int column_idx = 0; column_idx < matrix[0].Count; column_idx++)
                {
                    row.Add(matrix[index][column_idx]);
                }
                return row;
            }

            return null;
        }

        /// <summary>
        /// Get the desired check box control reference
        /// </summary>
        /// <param name="row">The row of the data in the matrix</param>
        /// <param name="column">The column of the data int the matrix</param>
        /// <returns>Reference of the check box</returns>
        public CheckBox GetCheckBoxControl(int row, int column)
        {
            // The column bound comes from row 0, and out of range input returns null rather than
            // throwing.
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
            // The check boxes are only dropped from the lists, and the grid is left with 0 rows
            // and 0 columns.
            foreach (List<CheckBox> list in matrix)
            {
                list.Clear();
            }
            matrix.Clear();
        }
    }
}
