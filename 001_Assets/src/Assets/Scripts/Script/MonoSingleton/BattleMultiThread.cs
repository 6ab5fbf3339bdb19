/*
 * Runs registered callbacks on a thread-pool worker, at most one batch at a time, started from
 * FixedUpdate. The first registration creates a hidden GameObject that holds the single component.
 * Each FixedUpdate tries to switch isCalculating from 0 to 1 and, only if that succeeds, queues
 * ThreadUpdate, which calls the delegate chain. That chain therefore runs off Unity's main thread.
 */
using System.Threading;
using UnityEngine;

/// <summary>
/// Battle多线程
/// </summary>
public class BattleMultiThread : MonoBehaviour
{
    /// <summary>
    /// battle多线程的单例
    /// </summary>
	private static BattleMultiThread BattleMT;

    void Awake()
    {

    }

    void OnDestroy()
    {
		OnMultiThreadCalculate = null;

    }

    /// <summary>
    /// 创建battle多线程
    /// </summary>
	static void CheckBattleMT()
    {
		if(BattleMT == null)
        {
			BattleMT = new GameObject("Multi-Thread System").AddComponent<BattleMultiThread>();
			BattleMT.gameObject.hideFlags = HideFlags.HideInHierarchy;

		}
    }

    /// <summary>
    /// 固定帧执行多线程方法
    /// </summary>
    void FixedUpdate()
    {
		// If the previous batch is still running, the exchange returns 1 and this tick queues
		// nothing, so batches never overlap.
		if (Interlocked.CompareExchange(ref isCalculating, 1, 0) == 0)
			ThreadPool.QueueUserWorkItem(new WaitCallback(ThreadUpdate));
    }

    private int isCalculating;

    /// <summary>
    /// 线程方法的入口
    /// </summary>
    /// <param name="i"></param>
    private void ThreadUpdate(object i)
    {
		try
		{
			if(OnMultiThreadCalculate != null)
				OnMultiThreadCalculate();
		}
		finally
		{
			// The flag is cleared in finally so that an exception in a callback can't block every
			// later tick.
			Interlocked.Exchange(ref isCalculating, 0);
		}
    }

    /// <summary>
    /// 线程执行的方法委托
    /// </summary>
    public delegate void MultiThreadCalculate();
    /// <summary>
    /// 线程方法集合
    /// </summary>
    public MultiThreadCalculate OnMultiThreadCalculate;


    /// <summary>
    /// 注册方法到线程方法列表中
    /// </summary>
    /// <param name="api"></param>
    public static void RegistMultiThreadFunction(MultiThreadCalculate api)
    {
        CheckBattleMT();

        BattleMT.OnMultiThreadCalculate += api;
        
    }
}
