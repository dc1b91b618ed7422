/// <summary>
/// The ad service's answer that AlnotixAds hands to the waiting handler.
/// </summary>
public enum ADSCallBack
{
    Loaded,
    FailedToLoad,
    Finished,
    Closed
}
