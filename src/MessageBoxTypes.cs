public enum MessageBoxType
{
	OK,
	OK_CANCEL
}

/// <summary>
/// Return codes given to UI_MessageBox.Show and sent back to the listener.
/// </summary>
public enum MessageBoxButton
{
	OK_Logout
}
