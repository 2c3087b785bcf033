namespace DuOS_Configuration_Tool
{
    /// <summary>
    /// Captions of the Yes and No buttons in the user's language, set by ConfirmationWindow.
    /// </summary>
    public static class MessageBoxManager
    {
        public static string Yes = "Yes";
        public static string No = "No";
    }
}
