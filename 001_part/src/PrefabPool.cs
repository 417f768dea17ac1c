/*
 * Caches prefabs, effects and audio clips loaded from Resources under "Local/..." folders, keyed
 * by string, and hands out instantiated copies. Load fills handlePool from one of the
 * inspector-set name lists, and Instantiate/AddTo look a name up in preloadList first and then in
 * handlePool. Each pool except GLOBAL records its names in unloadList, so the next Load or an
 * explicit Unload drops them while GLOBAL entries stay. handlePool also stores lists of live
 * instances per tag through KeepHandle, ClearHandles and SendMessageToHandles, so prefab names and
 * tags share one key space. Awake must run before any other member, since it creates the tables.
 */
using UnityEngine;
using System.Collections;
[System.Serializable]
public class PrefabPool : Singleton<PrefabPool>
{
    public string[] globalList;
    public string[] splashList;
    public string[] menuList;
    public string[] gameList;
    public string[] storyList;
    public string[] gachaList;
    public string[] prologueList;
    /// <summary>
    /// Prefabs registered through Preload; Instantiate checks these first, and Unload empties the
    /// whole table.
    /// </summary>
    private Hashtable preloadList;
    /// <summary>
    /// Names added by Load for non-global pools; Unload removes exactly these keys from handlePool.
    /// </summary>
    private UnityScript.Lang.Array unloadList;
    private Hashtable idx;
    /// <summary>
    /// Maps a name to a prefab Transform (from Load) or to an Array of instances (from KeepHandle).
    /// </summary>
    private Hashtable handlePool;
    private Hashtable effects;
    private Hashtable sounds;
    /// <summary>
    /// Sound names loaded with global set to false, which Unload removes from sounds.
    /// </summary>
    private UnityScript.Lang.Array unloadSound;
    public PrefabPool()
    {
    }
    public virtual void Awake()
    {
        preloadList = new Hashtable();
        handlePool = new Hashtable();
        effects = new Hashtable();
        sounds = new Hashtable();
        unloadList = new UnityScript.Lang.Array();
        unloadSound = new UnityScript.Lang.Array();
    }
    public virtual Transform Instantiate(string filename)
    {
        // A preloaded prefab wins over a handlePool entry with the same name.
        if (preloadList.ContainsKey(filename))
        {
            return (Transform)Object.Instantiate(preloadList[filename] as Transform);
        }
        if (handlePool.ContainsKey(filename))
        {
            try
            {
                // If the key holds a KeepHandle Array, "as Transform" yields null and
                // Object.Instantiate throws. The catch then logs, falls through to the second
                // error and returns null.
                return (Transform)Object.Instantiate(handlePool[filename] as Transform);
            }
            catch (System.Exception)
            {
                Debug.LogError(Boo.Lang.Runtime.RuntimeServices.op_Addition("Error loading prefab ", filename));
            }
        }
        Debug.LogError(Boo.Lang.Runtime.RuntimeServices.op_Addition("Cannot find prefab ", filename));
        return null;
    }
    /// <summary>
    /// The default scale is SCREEN_RATIO on x and y with z of 1, and the default position is the
    /// parent's origin.
    /// </summary>
    public virtual Transform AddTo(string filename, Transform parent) { return AddTo(filename, parent, new Vector3(Utils.SCREEN_RATIO(), Utils.SCREEN_RATIO(), 1), new Vector3(0, 0, 0)); }
    public virtual Transform AddTo(string filename, Transform parent, Vector3 position) { return AddTo(filename, parent, new Vector3(Utils.SCREEN_RATIO(), Utils.SCREEN_RATIO(), 1), position); }
    public virtual Transform AddTo(string filename, Transform parent, Vector3 scale, Vector3 position)
    {
        // The name must resolve to a prefab; otherwise instance is null and setting its parent
        // throws.
        Transform instance = Instantiate(filename);
        instance.parent = parent;
        instance.localScale = scale;
        instance.localPosition = position;
        return instance;
    }
    public virtual void Preload(string handle, Transform prefab)
    {
        // The first registration for a handle is kept, and later ones are ignored.
        if (!preloadList.ContainsKey(handle))
        {
            preloadList.Add(handle, prefab);
        }
    }
    public virtual IEnumerator Load(POOLS pool)
    {
        // The previous non-global pool is dropped before the new one loads. This also clears
        // preloadList and effects, but only when unloadList is non-empty.
        if (unloadList.length > 0)
        {
            Unload();
        }
        if (pool == POOLS.GLOBAL)
        {
            foreach (string f in globalList)
            {
                // Blank slots in the inspector arrays are skipped.
                if (f == string.Empty)
                {
                    continue;
                }
                // Hashtable.Add throws on a duplicate key, so loading GLOBAL twice, or a name
                // already present, raises ArgumentException. GLOBAL names never enter unloadList.
                handlePool.Add(f, Resources.Load<Transform>(Boo.Lang.Runtime.RuntimeServices.op_Addition("Local/global/", f)));
            }
        }
        else if (pool == POOLS.SPLASH)
        {
            foreach (string f in splashList)
            {
                if (f == string.Empty)
                {
                    continue;
                }
                handlePool.Add(f, Resources.Load<Transform>(Boo.Lang.Runtime.RuntimeServices.op_Addition("Local/splash/", f)));
                unloadList.Add(f);
            }
        }
        else if (pool == POOLS.MENU)
        {
            foreach (string f in menuList)
            {
                if (f == string.Empty)
                {
                    continue;
                }
                handlePool.Add(f, Resources.Load<Transform>(Boo.Lang.Runtime.RuntimeServices.op_Addition("Local/menu/", f)));
                unloadList.Add(f);
            }
        }
        else if (pool == POOLS.GAME)
        {
            foreach (string f in gameList)
            {
                if (f == string.Empty)
                {
                    continue;
                }
                handlePool.Add(f, Resources.Load<Transform>(Boo.Lang.Runtime.RuntimeServices.op_Addition("Local/game/", f)));
                unloadList.Add(f);
            }
        }
        else if (pool == POOLS.STORY)
        {
            foreach (string f in storyList)
            {
                if (f == string.Empty)
                {
                    continue;
                }
                handlePool.Add(f, Resources.Load<Transform>(Boo.Lang.Runtime.RuntimeServices.op_Addition("Local/story/", f)));
                unloadList.Add(f);
            }
        }
        else if (pool == POOLS.GACHA)
        {
            foreach (string f in gachaList)
            {
                if (f == string.Empty)
                {
                    continue;
                }
                handlePool.Add(f, Resources.Load<Transform>(Boo.Lang.Runtime.RuntimeServices.op_Addition("Local/gacha/", f)));
                unloadList.Add(f);
            }
        }
        else if (pool == POOLS.PROLOGUE)
        {
            foreach (string f in prologueList)
            {
                if (f == string.Empty)
                {
                    continue;
                }
                handlePool.Add(f, Resources.Load<Transform>(Boo.Lang.Runtime.RuntimeServices.op_Addition("Local/prologue/", f)));
                unloadList.Add(f);
            }
        }
        // Loading itself is synchronous; the single yield lets callers run this as a coroutine and
        // wait one frame.
        yield return null;
    }
    public virtual void Unload()
    {
        preloadList.Clear();
        foreach (string s in unloadList)
        {
            handlePool.Remove(s);
        }
        unloadList.Clear();
        // Every effect is cleared, not only those tied to the unloaded pool.
        effects.Clear();
        foreach (string v in unloadSound)
        {
            sounds.Remove(v);
        }
        unloadSound.Clear();
    }
    public virtual void KeepHandle(Transform t, string tag)
    {
        // The tag must not already name a loaded prefab; otherwise the cast below throws
        // InvalidCastException.
        if (!handlePool.ContainsKey(tag))
        {
            handlePool.Add(tag, new UnityScript.Lang.Array());
        }
        ((UnityScript.Lang.Array)handlePool[tag]).Add(t);
    }
    public virtual void ClearHandles(string tag)
    {
        if (handlePool.ContainsKey(tag))
        {
            foreach (Transform x in (UnityScript.Lang.Array)handlePool[tag])
            {
                // Instances already destroyed elsewhere compare equal to null and are skipped.
                if (x != null)
                {
                    Object.Destroy(x.gameObject);
                }
            }
            ((UnityScript.Lang.Array)handlePool[tag]).Clear();
            // Removing the key makes CheckHandles return false and lets KeepHandle start a fresh
            // list.
            handlePool.Remove(tag);
        }
    }
    public virtual bool CheckHandles(string tag) { return handlePool.ContainsKey(tag); }
    public virtual void SendMessageToHandles(string tag, string msg, object param)
    {
        // The tag must have been registered through KeepHandle. A missing key gives null from the
        // indexer and the foreach throws, so callers check CheckHandles first.
        foreach (Transform z in (UnityScript.Lang.Array)handlePool[tag])
        {
            // BroadcastMessage reaches every component on the instance and its children;
            // DontRequireReceiver suppresses errors when nothing handles msg.
            z.BroadcastMessage(msg, param, SendMessageOptions.DontRequireReceiver);
        }
    }
    /// <summary>
    /// The effect must be loaded first through LoadEffect or LoadEffectFromBundle; an unknown name
    /// passes null to Object.Instantiate, which throws.
    /// </summary>
    public virtual Transform GetEffect(string effectName) { return ((Transform)Object.Instantiate(effects[effectName] as Transform)).transform; }
    public virtual Transform AddEffectTo(string effectName, Transform parent)
    {
        Transform effect = GetEffect(effectName);
        effect.parent = parent;
        effect.localPosition = Vector3.zero;
        return effect;
    }
    public virtual void LoadEffect(string effectName)
    {
        if (!effects.ContainsKey(effectName))
        {
            effects.Add(effectName, Resources.Load<Transform>(Boo.Lang.Runtime.RuntimeServices.op_Addition("Local/effects/", effectName)));
        }
    }
    public virtual IEnumerator LoadEffectFromBundle(string effectName)
    {
        if (!effects.ContainsKey(effectName))
        {
            // Waits for the loader to fetch the data before LoadData reads it.
            yield return StartCoroutine(Singleton<LoadingManager>.Instance.loader.RetrieveData(effectName));
            effects.Add(effectName, Singleton<LoadingManager>.Instance.loader.LoadData(effectName));
        }
    }
    public virtual void LoadSound(string soundName, bool @global)
    {
        if (!sounds.ContainsKey(soundName))
        {
            sounds.Add(soundName, Resources.Load<AudioClip>(Boo.Lang.Runtime.RuntimeServices.op_Addition("Local/sounds/", soundName)));
            // Global sounds stay in the table across Unload calls.
            if (!@global)
            {
                unloadSound.Add(soundName);
            }
        }
    }
    /// <summary>
    /// An unknown name returns null, because the Hashtable indexer yields null for missing keys.
    /// </summary>
    public virtual AudioClip GetSound(string soundName) { return sounds[soundName] as AudioClip; }
}
