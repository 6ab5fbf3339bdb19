/// <summary>
/// 待加载Bundle的类型信息
/// </summary>
public class LoadBundleType
{
    /// <summary>
    /// 加载状态变为已加载时的回调
    /// </summary>
	public IsLoadValueChangeEvent onIsLoadValueChangeEvent;
    /// <summary>
    /// Bundle名
    /// </summary>
	public string BundleName;
    /// <summary>
    /// 是否从StreamingAssets加载
    /// </summary>
	public bool IsLoadFromStreaming;
	private bool isLoaded;

    /// <summary>
    /// 是否已加载，设为true时触发回调
    /// </summary>
	public bool IsLoaded
	{
		get
		{
			return isLoaded;
		}
		set
		{
			isLoaded = value;
			// Only assigning true fires the callback, and it fires on every such assignment, even
			// when the value was already true.
			if(!isLoaded)
				return;
			if(onIsLoadValueChangeEvent != null)
				onIsLoadValueChangeEvent();
		}
	}

	public delegate void IsLoadValueChangeEvent();
}
