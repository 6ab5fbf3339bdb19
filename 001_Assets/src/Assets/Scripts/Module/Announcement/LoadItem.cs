using UnityEngine;
/// <summary>
/// Implicit values 0 to 4; inserting a member renumbers all after it.
/// </summary>
public enum LoadItem
{
	GetNotice,//获取公告信息
	CheckNewVersion,//获取更新包信息
	WebBuildInfo,
	Bundle,//下载打包文件
	ImportantAssets,//加载重要资源
}
