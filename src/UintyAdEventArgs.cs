using System;

/// <summary>
/// The result of a rewarded ad: IsComplete is true only when the ad was watched to the end.
/// </summary>
public class UintyAdEventArgs : EventArgs
{
    public bool IsComplete;
}
