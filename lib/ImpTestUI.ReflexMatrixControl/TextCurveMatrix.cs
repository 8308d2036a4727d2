using ZALNERO.Common.IaGraph;

namespace ImpTestUI.ReflexMatrixControl
{
    /// <summary>
    /// The text curves (the mean numbers) of the reflex matrix view's charts, a curve a cell; a
    /// cell holds no curve until one is added.
    /// </summary>
    public class TextCurveMatrix
    {
        private readonly ControlMatrix<TextCurve> matrix;

        public TextCurveMatrix(int row, int column)
        {
            matrix = new ControlMatrix<TextCurve>(row, column, () => null);
        }

        /// <summary>
        /// The curve of the cell; null outside the grid or before one was added.
        /// </summary>
        public TextCurve GetCurve(int row, int column)
        {
            return matrix.GetCell(row, column);
        }

        /// <summary>
        /// Puts the curve into the cell, replacing the one there; outside the grid nothing happens.
        /// </summary>
        public void AddCurve(TextCurve curve, int row, int column)
        {
            matrix.SetCell(row, column, curve);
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

        public void DeleteRow(int index)
        {
            matrix.DeleteRow(index);
        }

        public void DeleteColumn(int index)
        {
            matrix.DeleteColumn(index);
        }

        /// <summary>
        /// Empties the texts of the row's curves, keeping the curves.
        /// </summary>
        public void ClearCurves(int rowIndex)
        {
            foreach (TextCurve curve in matrix.Row(rowIndex))
            {
                if (curve != null)
                {
                    curve.DataList.Clear();
                    curve.TextLabels.Clear();
                }
            }
        }

        /// <summary>
        /// Drops every curve and empties the grid.
        /// </summary>
        public void DeleteAllCurveRef()
        {
            matrix.Clear();
        }
    }
}
