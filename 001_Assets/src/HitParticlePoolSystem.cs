/*
 * Pools hit-effect objects, keyed first by hit type and then by effect name. GetParticle creates
 * the pool host lazily. Get either reuses an inactive pooled instance or instantiates a new one
 * from a prefab that is loaded from the effects bundle and remembered per type and name. Instances
 * leave the pool while in use and come back through ReturnToPool, which deactivates them. The pool
 * lists it adds to are created by Get, so a type and name must have gone through Get before
 * anything is returned under them.
 */
using System;
using System.Collections.Generic;

using Object = UnityEngine.Object;
using GameObject = UnityEngine.GameObject;

public class HitParticlePoolSystem : UnityEngine.MonoBehaviour
{
    /// <summary>
    /// 子弹命中, 打击类型
    /// </summary>
    public enum HitParticleHitType {
        None = 0,           // 无类型
        Ship = 1,           // 打击攻击目标
        Sea = 2,            // 无目标打击, 海面
    }

    public static HitParticlePoolSystem ins;
    /// <summary>
    /// Prefab per hit type and effect name; a name used under two types is stored under each, while
    /// the loaded asset itself is shared through _particleResourceCache.
    /// </summary>
    private Dictionary<HitParticleHitType, Dictionary<string, Wars_HitParticles>> m_HitParticleTypes = new Dictionary<HitParticleHitType, Dictionary<string, Wars_HitParticles>>();
    /// <summary>
    /// Inactive instances waiting for reuse, per hit type and effect name.
    /// </summary>
    private Dictionary<HitParticleHitType, Dictionary<string, List<Wars_HitParticles>>> m_CacheInfoDic = new Dictionary<HitParticleHitType, Dictionary<string,List<Wars_HitParticles>>>();

    /// <summary>
    /// Scratch fields reused by every Get call rather than kept per particle.
    /// </summary>
    private Wars_HitParticles returnParticle;
    private Wars_HitParticles particlePrefab;
    private Dictionary<string, Wars_HitParticles> classDic;

    private Dictionary<string, object> _particleResourceCache = new Dictionary<string, object>();

    private void Awake() {
        // Only the first instance becomes the shared one; later ones stay unregistered.
        if (ins == null) {
            ins = this;
        }
    }

    void OnDestroy() {
        m_HitParticleTypes.Clear();
        m_HitParticleTypes = null;
        m_CacheInfoDic.Clear();
        m_CacheInfoDic = null;
        _particleResourceCache.Clear();
        ins = null;
    }

    /// <summary>
    /// 获取一个对象
    /// </summary>
    public static Wars_HitParticles GetParticle(HitParticleHitType type, string index) {
        if (ins == null) {
            // With no pool in the scene, one is created on a new GameObject the first time a
            // particle is requested.
            ins = new GameObject("HitParticlePoolSystem").AddComponent<HitParticlePoolSystem>();
        }
        return ins.Get(type, index);
    }

    private Wars_HitParticles Get(HitParticleHitType type, string className) {
        if (className.Equals(string.Empty)) {
            DebugHandler.LogError("错误:HitParticlePoolSystem.Get中className为空字符串");
            return null;
        }
        // Reuse path: takes the oldest pooled instance from the front of the list.
        if (m_CacheInfoDic.ContainsKey(type) && m_CacheInfoDic[type].ContainsKey(className) && m_CacheInfoDic[type][className] != null && m_CacheInfoDic[type][className].Count > 0) {
            returnParticle = m_CacheInfoDic[type][className][0];
            m_CacheInfoDic[type][className].RemoveAt(0);
            // Tags are set again because ReturnToPool blanked them.
            returnParticle.type = type;
            returnParticle.particleClass = className;
            returnParticle.gameObject.SetActive(true);
            return returnParticle;
        } else {
            if (!m_HitParticleTypes.ContainsKey(type)) {
                classDic = new Dictionary<string, Wars_HitParticles>();
                particlePrefab = (_loadParticleResource(className) as GameObject).GetComponent<Wars_HitParticles>();
                if (particlePrefab == null) {
                    DebugHandler.LogError("错误:Bundle的effects中找不到" + className + "这项,或该GameObject无Wars_HitParticles组件!");
                }
                classDic.Add(className, particlePrefab);
                m_HitParticleTypes.Add(type, classDic);
            } else if (!m_HitParticleTypes[type].ContainsKey(className)) {	
				particlePrefab = (_loadParticleResource(className) as GameObject).GetComponent<Wars_HitParticles>();
                if (particlePrefab == null) {
                    DebugHandler.LogError("错误:Bundle的effects中找不到" + className + "这项,或该GameObject无Wars_HitParticles组件!");
                }
                m_HitParticleTypes[type].Add(className, particlePrefab);
            } else {
                particlePrefab = m_HitParticleTypes[type][className];
            }

            // The pool list is created now, before any instance exists, so ReturnToPool can later
            // add this instance.
            if (!m_CacheInfoDic.ContainsKey(type)) {
                Dictionary<string, List<Wars_HitParticles>> dic = new Dictionary<string, List<Wars_HitParticles>>();
                m_CacheInfoDic.Add(type, dic);
            }
            if (!m_CacheInfoDic[type].ContainsKey(className)) {
                List<Wars_HitParticles> list = new List<Wars_HitParticles>();
                m_CacheInfoDic[type].Add(className, list);
            }
            // New instances are not recorded anywhere until they are returned.
            returnParticle = Object.Instantiate(particlePrefab) as Wars_HitParticles;
            returnParticle.type = type;
            returnParticle.particleClass = className;
            returnParticle.gameObject.SetActive(true);
            return returnParticle;
        }
    }

    private object _loadParticleResource(string fileName) {
        object particle = null;
        // Successful loads are cached by file name; a failed load is logged and not cached, so the
        // next request tries the bundle again.
        if (!this._particleResourceCache.ContainsKey(fileName)) {
            particle = Wars_Values.ab_handler.LoadObject(LoadAssetType.effects, fileName, false);
            if (particle == null) {
                DebugHandler.LogError("Load particle Is Error: " + fileName);
                return null;
            } else {
                this._particleResourceCache.Add(fileName, particle);
                return particle;
            }
        } else {
            return this._particleResourceCache[fileName];
        }
    }

    public void ReturnToPool(HitParticleHitType type, string particleClass, Wars_HitParticles particleData) {
        // Tags are blanked, but the instance is filed under the type and name passed in, not under
        // its own fields.
        particleData.type = HitParticleHitType.None;
        particleData.particleClass = string.Empty;
        m_CacheInfoDic[type][particleClass].Add(particleData);
        particleData.gameObject.SetActive(false);
    }
}
