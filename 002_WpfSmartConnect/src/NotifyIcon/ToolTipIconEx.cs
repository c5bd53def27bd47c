namespace NotifyIcon
{
    /// <summary>
    /// ToolTip icon
    /// </summary>
    public enum ToolTipIconEx
    {
        /// <summary>
        /// None
        /// </summary>
        None = 0,
        /// <summary>
        /// Info
        /// </summary>
        Info = 1,
        /// <summary>
        /// Warning
        /// </summary>
        Warning = 2,
        /// <summary>
        /// Error
        /// </summary>
        Error = 3
    }
}
