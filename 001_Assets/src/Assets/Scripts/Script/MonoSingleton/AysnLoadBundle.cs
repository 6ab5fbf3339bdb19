/// <summary>
/// 异步加载Bundle的状态
/// </summary>
public class AysnLoadBundle
{
	/// <summary>
	/// Holds the loaded result as a plain object, so callers must cast it themselves.
	/// </summary>
	public object loadedObject;
	public bool isDone;
	public float progress;
	public bool isError;
}
