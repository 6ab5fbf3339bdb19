using System.Collections.Generic;

/// <summary>
/// Bundle信息
/// </summary>
public class BundleInfo
{
	public string Name;
	public bool IsAllInOne;
	public string MD5;
	/// <summary>
	/// Size is kept as text; parse it before doing any arithmetic with it.
	/// </summary>
	public string Size;
    /// <summary>
    /// 依赖的Bundle列表
    /// </summary>
	public List<string> Dependencies = new List<string>();
}
