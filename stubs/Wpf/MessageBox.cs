// Stand-in for WPF's System.Windows.MessageBox (Mono has no WPF): hands on to Windows Forms.
namespace System.Windows
{
    public enum MessageBoxButton
    {
        OKCancel = 1
    }

    public enum MessageBoxResult
    {
        OK = 1
    }

    public static class MessageBox
    {
        public static MessageBoxResult Show(string messageBoxText, string caption, MessageBoxButton button)
        {
            return (MessageBoxResult)Forms.MessageBox.Show(messageBoxText, caption, (Forms.MessageBoxButtons)button);
        }
    }
}
