using System.Drawing;
using ZALNERO.Common.IaGraph;

namespace ImpTestUI.ReflexMatrixControl
{
    /// <summary>
    /// The charts of the reflex matrix view, a chart a cell.
    /// </summary>
    public class GraphMatrix
    {
        private readonly ControlMatrix<Chart> matrix;

        public GraphMatrix(int row, int column)
        {
            matrix = new ControlMatrix<Chart>(row, column, () => new Chart());
        }

        public int GetNumberOfRows()
        {
            return matrix.GetNumberOfRows();
        }

        public int GetNumberOfColumns()
        {
            return matrix.GetNumberOfColumns();
        }

        /// <summary>
        /// The chart of the cell; null outside the grid.
        /// </summary>
        public Chart GetGraphControl(int row, int column)
        {
            return matrix.GetCell(row, column);
        }

        public void AddRow()
        {
            matrix.AddRow();
        }

        public void InsertRow(int index)
        {
            matrix.InsertRow(index);
        }

        public void AddColumn()
        {
            matrix.AddColumn();
        }

        public void InsertColumn(int index)
        {
            matrix.InsertColumn(index);
        }

        /// <summary>
        /// Removes the row and disposes its charts.
        /// </summary>
        public void DeleteRow(int index)
        {
            foreach (Chart chart in matrix.DeleteRow(index))
            {
                chart?.Dispose();
            }
        }

        /// <summary>
        /// Removes the column and disposes its charts.
        /// </summary>
        public void DeleteColumn(int index)
        {
            foreach (Chart chart in matrix.DeleteColumn(index))
            {
                chart?.Dispose();
            }
        }

        /// <summary>
        /// Disposes every chart of the grid (the grid keeps its cells until Clear).
        /// </summary>
        public void DisposeAllMatrixGraphs()
        {
            foreach (Chart chart in matrix.Cells())
            {
                chart?.Dispose();
            }
        }

        /// <summary>
        /// Empties the grid (the charts are disposed by the view).
        /// </summary>
        public void Clear()
        {
            matrix.Clear();
        }

        /// <summary>
        /// Gives the charts of the row the background colour.
        /// </summary>
        public void Clear(int rowIndex, Color color)
        {
            foreach (Chart chart in matrix.Row(rowIndex))
            {
                if (chart != null)
                {
                    chart.BackColor = color;
                }
            }
        }
    }
}
