namespace LandaNia.Controls
{
    #region Enum
    /// <summary>
    /// Direction of rotation.
    /// </summary>
    public enum RotationType
    {
        /// <summary>
        /// Clockwise direction.
        /// </summary>
        Clockwise = 1,

        /// <summary>
        /// Counter Clockwise direction.
        /// </summary>
        CounterClockwise = -1
    }
    #endregion
}
