namespace FastMath
{
    /// <summary>
    /// Represent the element order of matrices.
    /// </summary>
    public enum MatrixElementOrder
    {
        /// <summary>
        /// No explicit values, so RowMajor is 0 and the default.
        /// </summary>
        RowMajor,
        ColumnMajor
    }
}
