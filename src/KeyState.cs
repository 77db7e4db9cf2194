/// <summary>
/// PumpKeyController steps down from Auto and wraps below Manual, so Manual must be 0.
/// </summary>
public enum KeyState
{
	Manual = 0,
	Off = 1,
	Auto = 2
}
