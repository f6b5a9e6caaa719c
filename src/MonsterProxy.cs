/*
 * Handles monster data and a pool of monster instances for the map, registered as a proxy under
 * NAME and reached through Instance. Callers ask the public loadMonsterFromPool for a monster. It
 * either pops a deactivated pooled instance or asks InstantiateMonster to build one, and
 * loadAvatarAnimator fetches that prefab from asset bundles. The result is placed under the
 * caller's parent before the callback runs. Finished monsters go back through addMonsterToPool.
 * monsterPool and monsterPoolCount are the state these methods share. When memory is low the pool
 * is skipped both ways. The class also works out hero attack-streak timing and bonuses from the
 * game data tables.
 */
using SELSAVIO.AssetBundles;
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Collections;
using System.Linq;
using GKClient;
using Object = UnityEngine.Object;
using Debug = UnityEngine.Debug;

public class MonsterProxy : SELSAVIO.MVC.Proxy
{
    public const string NAME = "MonsterProxy";
    /// <summary>
    /// Avatar ids that have their own prefab; getRealAvatar maps any other id to AVATAR_DEFAULT.
    /// Pool limits scale with its length of 8, so 8*2=16 and 8*6=48.
    /// </summary>
    public readonly int[] avatars = new int[]
    {
        2, 3, 4, 7, 8, 9, 10, 13
    };
    public const int ATTACK_STREAK_DURATION = 3600;
    private const int CACHE_MIN = 2;
    private const int CACHE_MAX = 6;
    private const int AVATAR_MIN = 1;
    private const int AVATAR_MAX = 13;
    public const int AVATAR_DEFAULT = 10;
    /// <summary>
    /// Keyed by mapped avatar id; each stack holds inactive instances that have no parent.
    /// </summary>
    private Dictionary<int, Stack<Monster>> monsterPool = new Dictionary<int, Stack<Monster>>();
    /// <summary>
    /// Total of all pooled instances across stacks: pushes increment it and pops decrement it, so
    /// it must change with every push and pop.
    /// </summary>
    private int monsterPoolCount;
    private UpdateMapNotication updateMapNoti;

    public MonsterProxy():base(NAME)
    {
    }

    public override void OnRegister ()
    {
    }

    public override void OnRemove()
    {
    }

    public static MonsterProxy Instance
    {
        get
        {
            return SELSAVIO.MVC.Facade.Instance.RetrieveProxy(NAME) as MonsterProxy;
        }
    }

    #region Monster
    public MonsterVO getMonster(long id, int typeId)
    {
        return new MonsterVO(id , typeId);
    }

    public string getMonsterDesc(MonsterVO monster)
    {
        if(monster != null)
        {
            return monster.desc;
        }
        return "None";
    }

    public void loadAvatarAnimator(int avatar, UnityEngine.Object owner,UnityEngine.GameObject indictor, Action<UnityEngine.GameObject> callback)
    {
        string textureName = "monster_level_" + avatar;
        Bundles.Instance.LoadAsset(owner, textureName, typeof(UnityEngine.GameObject),
            delegate(UnityEngine.Object receive)
            {
                if (textureName != "monster_level_" + avatar)
                {
                    return;
                }
                // If the bundle gives nothing, the local default avatar prefab (10) is used
                // instead.
                if (receive == null)
                {
                    receive = Resources.Load<GameObject>("Textures/localbundle/monster_level_" + AVATAR_DEFAULT);
                }
                if (callback != null)
                {
                    callback(receive as GameObject);
                }
            });
    }

    public Texture2D loadFogTowerTexture(int level = 0)
    {
        // Level 3 loads "fogtower_3"; if that texture is missing, the unsuffixed DefaultTower path
        // is used.
        Texture2D tex = Resources.Load<Texture2D>("Textures/Building/mapfog/fogtower_" + level);
        if (tex == null)
            tex = Resources.Load<Texture2D>(DefaultTower);
        return tex;
    }

    public string DefaultTower
    {
        get { return "Textures/Building/mapfog/fogtower"; }
    }

    public int getHeroAttackStreakLeftTime(int attackTime)
    {
        if (attackTime == 0)
        {
            return 0;
        }
        // Remaining time is 3600 minus the time elapsed since attackTime, floored at 0. With
        // attackTime 1000 and ServerTime 2000 it returns 3600-1000=2600. An attackTime of 0 means
        // no streak.
        return Math.Max(ATTACK_STREAK_DURATION - Settings.ServerTime + attackTime, 0);
    }

    public int getHeroAttackStreakValue(int attackStreakLevel)
    {
        if (attackStreakLevel <= 0)
            return 0;
        int value = 0;
        try
        {
            HeroAttackStreakGDS gds = GDSManager.Instance.heroAttackStreakGDS.Find(a => a.ATTACK_STREAK_LEVEL == attackStreakLevel);
            // Levels with no row fall back to the table's last row. An empty table makes that
            // index -1, which throws, and the catch then returns 0.
            if (gds == null)
            {
                gds = GDSManager.Instance.heroAttackStreakGDS[GDSManager.Instance.heroAttackStreakGDS.Count - 1];
            }
            value = gds.ATTACK_BONUS_RATE;
            // The table rate is adjusted by the hero attack-streak property, then floored to an
            // int.
            value = Mathf.FloorToInt(PropertyProxy.Instance.GetProperty1(PropertyConstants.HERO_ATTACK_STREAK, value));
        }
        catch
        {
            Debug.LogWarning("-----No Attack Streak Level: " + attackStreakLevel);
        }
        return value;
    }

    public void CheckMonsterProgress()
    {
        if (MainGame.Instance != null && MainGame.Instance.map.gameObject.activeSelf)
        {
            // Built once and reused for every map refresh; it is only sent while the map object is
            // active.
            if (updateMapNoti == null)
            {
                updateMapNoti = new UpdateMapNotication("update_map_monster");
            }
            SendNotification(updateMapNoti);
        }
    }

    public int getStaminaCost(float baseValue)
    {
        return Convert.ToInt32(PropertyProxy.Instance.GetProperty1(PropertyConstants.HERO_STAMINA_COST, baseValue));
    }

    public bool isFogTower(int typeID)
    {
        // A throwaway MonsterVO with id 0 is built just to read the type of typeID; type 2 is
        // treated as a fog tower.
        return getMonster(0, typeID).type == 2;
    }

    public bool isInitMonsterPoolFull()
    {
        return monsterPoolCount >= avatars.Length * CACHE_MIN;
    }

    public bool isMonsterPoolFull()
    {
        return monsterPoolCount >= avatars.Length * CACHE_MAX;
    }

    public void addMonsterToPool(int avatar, Monster monster)
    {
        // Under low memory the instance is destroyed rather than kept.
        if (!NativeInvoke.isLowMemory())
        {
            int realAvatar = getRealAvatar(avatar);
            bool added = false;
            if (monsterPool.ContainsKey(realAvatar))
            {
                Stack<Monster> sp = monsterPool[realAvatar];
                // A stack already holding CACHE_MAX (6) instances is full, so the extra instance
                // is destroyed below.
                if (sp.Count < CACHE_MAX)
                {
                    sp.Push(monster);
                    added = true;
                }
            }
            else
            {
                Stack<Monster> sp = new Stack<Monster>();
                sp.Push(monster);
                monsterPool.Add(realAvatar, sp);
                added = true;
            }
            if (added)
            {
                monsterPoolCount++;
                // Detaching makes it a root object, so destroying its old parent does not take it
                // along, and deactivating hides it until reuse.
                monster.transform.parent = null;
                monster.gameObject.SetActive(false);
            }
            else
            {
                GameObject.Destroy(monster.gameObject);
            }
        }
        else
        {
            GameObject.Destroy(monster.gameObject);
        }
    }

    public void loadMonsterFromPool(int avatar, Transform parent, System.Action<Monster> callBack)
    {
        #region
        // The pooled path reuses an instance when it can; the low-memory path always builds a new
        // one, and maps the avatar itself because InstantiateMonster does not.
        if (!NativeInvoke.isLowMemory())
        {
            loadMonsterFromPool(avatar, delegate(Monster monster)
            {
                // 设置Monster的Parent和Scale，还原其Transform
                setMonsterTransform(monster.transform, parent);
                if (callBack != null)
                {
                    callBack(monster);
                }
            }
            );
        }
        else
        {
            InstantiateMonster(getRealAvatar(avatar), delegate(Monster monster)
            {
                // 设置Monster的Parent和Scale，还原其Transform
                setMonsterTransform(monster.transform, parent);
                if (callBack != null)
                {
                    callBack(monster);
                }
            }
            );
        }
        #endregion
    }

    private void loadMonsterFromPool(int avatar, Action<Monster> callback)
    {
        int realAvatar = getRealAvatar(avatar);
        Monster monster = null;
        bool poolExist = false;
        if (monsterPool.ContainsKey(realAvatar))
        {
            Stack<Monster> sp = monsterPool[realAvatar];
            // A popped instance is reactivated and counted out of the pool before it is handed
            // back.
            if (sp != null && sp.Count > 0)
            {
                monster = sp.Pop();
                monsterPoolCount--;
                
                monster.gameObject.SetActive(true);
                poolExist = true;
            }
        }
        // With no stack or an empty one, a new instance is built. The callback then runs only when
        // the bundle load finishes, not before this method returns.
        if (!poolExist)
        {
            InstantiateMonster(realAvatar, delegate(Monster obj)
            {
                if (callback != null)
                {
                    callback(obj);
                }
            }
            );
        }
        else
        {
            if (callback != null)
            {
                callback(monster);
            }
        }
    }

    public void InstantiateMonster(int avatar, System.Action<Monster> callBack)
    {
        // Avatar is used as given here, so callers pass an id already mapped by getRealAvatar.
        loadAvatarAnimator(avatar, MainGame.Instance,
          null, delegate(UnityEngine.GameObject obj)
          {
              GameObject go = GameObject.Instantiate(obj);
              Monster monster = go.GetComponent<Monster>();
              if (callBack != null)
              {
                  callBack(monster);
              }
          }
         );
    }

    public void setMonsterTransform(Transform obj, Transform parent)
    {
        #region
        // Reset local position, rotation and scale so a reused instance does not keep its previous
        // placement.
        obj.parent = parent;
        obj.localPosition = Vector3.zero;
        obj.localRotation = Quaternion.identity;
        obj.localScale = Vector3.one;
        #endregion
    }

    public int getRealAvatar(int avatar)
    {
        // Avatar 7 returns 7; avatar 5 is not in the list and returns 10.
        foreach (int item_avatar in avatars)
        {
            if (item_avatar == avatar)
            {
                return avatar;
            }
        }
        return AVATAR_DEFAULT;
    }

    public bool isMapMerchant(int typeID)
    {
        // Uses the same throwaway lookup as isFogTower; type 3 counts as a merchant and type 4 as
        // a station.
        return getMonster(0, typeID).type == 3;
    }

    public bool isMapMerchantStation(int typeID)
    {
        return getMonster(0, typeID).type == 4;
    }

    public string getMonsterName(MonsterGDS _monstergds)
    {
        return SELSAVIO.I18N.I18n.T("monster.name." + _monstergds.NAME);
    }

    public bool isMonsterDeath(int obj_type, int hp)
    {
        // Only object type 3 with hp exactly 0 counts as dead; negative hp does not.
        return (obj_type == 3) && hp == 0;
    }
    #endregion

    #region
    public string GetMonsterNameByResourceLevel(int type, int kind, int level)
    {
        // Row IDs are offset by 3 from type, so type 5 matches ID 2, along with the given resource
        // kind and level.
        var cfg = GDSManager.Instance.resourceLevelGDS.Find(r => (r.ID == type - 3) && (r.RESOURCE_TYPE == kind) && (r.LEVEL == level));
        // The empty string is returned when no row matches or the row has no monster id.
        var monsterName = string.Empty;
        if (cfg != null && cfg.MONSTER_ID > 0)
        {
            var monsterVo = MonsterProxy.Instance.getMonster(0, cfg.MONSTER_ID);
            if (monsterVo != null) monsterName = monsterVo.name;
        }
        return monsterName;
    }
    #endregion
}
