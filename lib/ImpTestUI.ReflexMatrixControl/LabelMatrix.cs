namespace ImpTestUI.ReflexMatrixControl
{
    /// <summary>
    /// The level labels of the reflex matrix view, a label a cell, each showing whether a reflex
    /// was found there.
    /// </summary>
    public class LabelMatrix
    {
        private readonly ControlMatrix<ReflexLabel> matrix;

        public LabelMatrix(int row, int column)
        {
            matrix = new ControlMatrix<ReflexLabel>(row, column, () => new ReflexLabel());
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
        /// The label of the cell; null outside the grid.
        /// </summary>
        public ReflexLabel GetLabelControl(int row, int column)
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

        public void DeleteRow(int index)
        {
            foreach (ReflexLabel label in matrix.DeleteRow(index))
            {
                label?.Dispose();
            }
        }

        public void DeleteColumn(int index)
        {
            foreach (ReflexLabel label in matrix.DeleteColumn(index))
            {
                label?.Dispose();
            }
        }

        /// <summary>
        /// Disposes every label and empties the grid.
        /// </summary>
        public void Clear()
        {
            foreach (ReflexLabel label in matrix.Cells())
            {
                label?.Dispose();
            }
            matrix.Clear();
        }
    }
}
