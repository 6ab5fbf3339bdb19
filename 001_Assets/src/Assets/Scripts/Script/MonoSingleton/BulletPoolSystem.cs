/*
 * Pools Wars_BulletsControl instances by string ID so that bullets are reused instead of
 * recreated. For each ID a template is loaded once through Wars_Values.ab_handler and stored
 * inactive in _cloneBullet, and the spare clones are kept in per-ID lists in _bulletPool.
 * RequestBullet and ReturnBulletToPool are static and create the pool object on first use.
 * GetBullet hands out the first list entry and clones a new one when the list is empty.
 * ReturnBulletToPool deactivates the bullet, parents it under the pool and appends it to that ID's
 * list.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 炮弹对象池
/// </summary>
public class BulletPoolSystem : MonoBehaviour
{
    /// <summary>
    /// 弹道对象池单例
    /// </summary>
    public static BulletPoolSystem Pool = null;                        
    
    /// <summary>
    /// 存储 克隆好不同ID的BulletControl脚本的字典
    /// </summary>
	public Dictionary<string, Wars_BulletsControl> _cloneBullet;              
    /// <summary>
    /// 弹道对象池
    /// </summary>
	Dictionary<string, List<Wars_BulletsControl>> _bulletPool;                 
    /// <summary>
    /// 弹道数量计数器
    /// </summary>
	public int counter;

    void Awake()
    {
        // 如果单例为空，设为当前对象
        if (Pool == null)
        {
            Pool = this;
        }

        // 如果未初始化则初始化
		if(_cloneBullet == null)              
        {
			_cloneBullet = new Dictionary<string, Wars_BulletsControl>();
		}

        // 如果未初始化则初始化
		if(_bulletPool == null)                  
		{
			_bulletPool = new Dictionary<string, List<Wars_BulletsControl>>();
		}
    }

    /// <summary>
    /// 删除对象池部分
    /// </summary>
    void OnDestroy()
    {

        // 清除克隆字典
		_cloneBullet.Clear();

        //清除池
		if(_bulletPool != null)
        {
			_bulletPool.Clear();
		}

        // 恢复空池
        Pool = null;
    }

    /// <summary>
    /// 检查对象池是否存在
    /// </summary>
    static void CheckPoolExist()                                
    {
        if (Pool == null)
        {
			Pool = new GameObject("BulletPool").AddComponent<BulletPoolSystem>();
		}
    }

    /// <summary>
    /// 由外部GameObject使用获取弹道
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    public static Wars_BulletsControl RequestBullet(string id)
    {
        CheckPoolExist();
		return Pool.GetBullet(id);
    }

    /// <summary>
    ///  这里是从池中检索相应的预置ID
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    public Wars_BulletsControl GetBullet(string id)
    {
        // An empty id yields null instead of a bullet.
        if (id == string.Empty)
        {
            return null;
        }

        List<Wars_BulletsControl> templ = null;
		Wars_BulletsControl TB;

        // 如果对象池不存在
        if (!_bulletPool.ContainsKey(id))
        {
            // The template is loaded only once per id and kept inactive, so every clone made from
            // it also starts inactive.
            if (!_cloneBullet.ContainsKey(id))
            {
                Wars_BulletsControl temp = (Wars_Values.ab_handler.LoadObject(LoadAssetType.objects, id) as GameObject).GetComponent<Wars_BulletsControl>();

                temp.gameObject.SetActive(false);
                _cloneBullet.Add(id, temp);
            }

            TB = (Wars_BulletsControl)Instantiate(_cloneBullet[id]);
			TB.SetReuseID(id);
			TB.gameObject.SetActive (false);
			// counter counts every instance ever created, not the ones sitting in the pool;
			// nothing here decrements it.
			counter++;

            // On the first request for an id, the list is created holding one fresh clone, which
            // is removed again below, so the list ends up empty and the caller owns that clone.
            _bulletPool.Add(id, new List<Wars_BulletsControl>());
            templ = _bulletPool[id];
            templ.Add(TB);
        }

        // 如果对象池存在
        else
        {
            templ = _bulletPool[id];

            if (templ.Count == 0)
            {
                TB = (Wars_BulletsControl)Instantiate(_cloneBullet[id]);
				TB.SetReuseID(id);
				templ.Add(TB);
                counter++;
            }
        }

		// Bullets are taken from the front and returned ones are appended at the end, so each list
		// is used first-in first-out.
		Wars_BulletsControl tn = templ[0];
        
        templ.RemoveAt(0);              

		// This detaches the bullet from the pool object, which ReturnBulletToPool set as its
		// parent. The bullet is still inactive here, so the caller has to activate it.
		tn.transform.parent = null;

		return tn;
    }

    /// <summary>
    ///  把弹道对象返回对象池
    /// </summary>
    /// <param name="id"></param>
    /// <param name="bullet"></param>
    public static void ReturnBulletToPool(string id,  Wars_BulletsControl bullet)
    {
        CheckPoolExist();

        List<Wars_BulletsControl> templ = null;

        // 如果对象池中不存在该对象，则创建
        if (!Pool._bulletPool.ContainsKey(id))
        {
            // A bullet returned for an id that was never requested still gets its own list.
            Pool._bulletPool.Add(id, new List<Wars_BulletsControl>());
			templ = Pool._bulletPool[id];
        }

        // 如果对象池中已存在该对象
        else
        {
			templ = Pool._bulletPool[id];
        }

        bullet.transform.parent = Pool.transform;
        bullet.gameObject.SetActive(false);
		templ.Add(bullet);

		// Remove the torpedo
		if(bullet.GetShootGunInfo().gunG.gunType == 1 && NFLSceneManager.player != null && bullet.GetShootGunInfo().shipValue.playerTeam != NFLSceneManager.player.playerTeam  && WaterSurfObserveColider._ins != null)
		{
			WaterSurfObserveColider._ins.RemoveTorpedo(bullet);
		}
    }
}
