/*
 * Resolves game assets by name, either from the Resources folder or from downloaded asset bundles,
 * depending on RELEASE. LoadPackages must run first: it reads a package table (downloaded in
 * release, local otherwise), maps each asset's full name to its package index and type in
 * assetList, records package versions, and can pre-download uncached packages. In release, callers
 * must yield RetrieveData so that OpenPackage makes the asset's package the single open bundle
 * before LoadData reads from it. LoadPackagesToExport parses the local copy of the same table into
 * the static packageExport.
 */
using UnityEngine;
using System.Collections;

public class DataLoader : MonoBehaviour {
	private bool init = false;
	/// <summary>
	/// Maps an asset's full name to a two-element array: index 0 is the package index, index 1 the
	/// asset type code that LoadData switches on.
	/// </summary>
	private Hashtable assetList;
	private int[] packageVersions;
	private byte[] pack;
	static public PackageDescriptor[] packageExport;
	
	private string urlRoot;
	private string platformExt = "w";
	public string language = "jp";
	
	private int openedPackage = -1;
	
	private AssetBundle currentPackage;
	
	/// <summary>
	/// Holds a fraction from 0 to 1 while a package downloads, and is reset to -1 once each request
	/// finishes.
	/// </summary>
	public float downloadingProgress = -1;
	
	public bool RELEASE = false;
	
	public bool clearCache = false;
	
	/// <summary>
	/// Set while OpenPackage runs, so a second OpenPackage coroutine waits instead of swapping
	/// bundles underneath the first.
	/// </summary>
	public bool securityLock;
	
	public virtual void Init(string url) {
		if(clearCache) {
			Caching.CleanCache ();
		}
		
		urlRoot = url;
		platformExt = "a";			
	}
		
	public virtual Object LoadData(string path) {
		// A path missing from assetList yields null here, and the indexing below then throws.
		var asset = (int[])assetList[path];	
		System.Type t = null;		
		
		// Outside release, most types add a folder prefix, so type 4 with "intro" becomes
		// "story/intro", then "Data/story/intro" below.
		switch(asset[1]) {
			case 0: //conf
			t = typeof(ScriptableObject);
			break;
			case 1: //txt
			t = typeof(TextAsset);
			break;	
			case 2: //Prefabs
			if(!RELEASE) path += "/" + path;
			t = typeof(Transform);
			break;
			case 3: //i18n
            if (!RELEASE) path = language + "/" + path;			
			t = typeof(TextAsset);	
			break;
			case 4: //Dialogues
			if(!RELEASE) path = "story/" + path;
			t = typeof(TextAsset);				
			break;
			case 5: //Avatars
			if(!RELEASE) path = "avatars/" + path;
			t = typeof(Transform);	
			break;
			case 6: //Enemies
			if(!RELEASE) path = "enemies/" + path;
			t = typeof(Transform);	
			break;
			case 7: //Quests
			if(!RELEASE) path = "quests/" + path;
			t = typeof(TextAsset);				
			break;			
			case 8: //Effects
			if(!RELEASE) path = "effects/" + path;
			t = typeof(Transform);				
			break;			
			case 9: //Characters
			if(!RELEASE) path = "characters/" + path;
			t = typeof(Transform);				
			break;
			case 10: //Spirits
			if(!RELEASE) path = "spirits/" + path;
			t = typeof(Transform);				
			break;
			case 11: //Backgrounds
			if(!RELEASE)path = "backgrounds/" + path;
			t = typeof(Transform);				
			break;
			case 12: //Weapons
			if(!RELEASE) path = "weapons/" + path;
			t = typeof(Transform);							
			break;
			case 13: //Maps
			if(!RELEASE) path = "maps/" + path;
			t = typeof(Transform);							
			break;			
		}

		if(!RELEASE) {
			path = "Data/" + path;
			return (Object)Resources.Load(path, t);	
		} else {
			// Works only after RetrieveData has opened the package holding this asset; otherwise
			// currentPackage is null or a different bundle.
			Object res = currentPackage.Load(path, t);								
			return res;	
		}				
	}
	
	public virtual IEnumerator RetrieveData(string path) {
		if(RELEASE) {
			var asset = (int[])assetList[path];		
	
			if(openedPackage != asset[0])
				yield return StartCoroutine(OpenPackage(asset[0]));		
			}
	}
	
	/// <summary>
	/// The table holds a 2-byte package count, then for each package a 2-byte asset count, a 2-byte
	/// version and 1 build byte, then for each asset 1 type byte followed by a length-prefixed
	/// name.
	/// </summary>
	public static void LoadPackagesToExport() {
		TextAsset pkgd = Resources.Load("packages") as TextAsset;
		byte[] pack = pkgd.bytes;		
		
		int ptr = 0;		
		
		int packNum = Utils.ReadShort(pack, ptr);
		
		packageExport = new PackageDescriptor[packNum];
		
		ptr += 2;
		
		for (int i = 0; i < packNum; i++) {			
			int assetNum = Utils.ReadShort(pack, ptr);
			
			packageExport[i] = new PackageDescriptor();
			packageExport[i].assets = new AssetDescriptor[assetNum];
			
			ptr += 2;
			
			packageExport[i].version = Utils.ReadShort(pack, ptr);	
			ptr += 2;
			packageExport[i].build = pack[ptr++];				

			for (int j = 0; j < assetNum; j++) {
				packageExport[i].assets[j] = new AssetDescriptor();
				int assetType = pack[ptr++];
				
				var assetName = Utils.ReadString(pack, ptr);
				// Advances past the name: its first byte holds the length, so the whole field
				// takes that length plus one byte.
				ptr += pack[ptr] + 1;	
				
				packageExport[i].assets[j].type = assetType;
				packageExport[i].assets[j].name = DataLoader.GetFullName(assetName, (ASSET_TYPE)assetType);				
			}
		}		
	}
		
	public virtual IEnumerator LoadPackages(bool download) {
		var downloadList = new UnityScript.Lang.Array();
		
		if(RELEASE) {
			var w = new WWW(urlRoot + "data/pkg.dat");
			yield return w;
			
			// A failed request is logged and parsing is skipped, since no usable bytes came
			// back.
			if(w.error != null) {
				Debug.LogError("Failed to get package list.");	
				w.Dispose();
				yield break;
			}		
			pack = w.bytes;
			w.Dispose();
		} else {
			var ta = Resources.Load("packages") as TextAsset;
			pack = ta.bytes;						
		}

		assetList = new Hashtable();
		
		int ptr = 0;	
		
		int packNum = Utils.ReadShort(pack, ptr);
		
		packageVersions = new int[packNum];
		
		ptr += 2;
					
		for (int i = 0; i < packNum; i++) {			
			int assetNum = Utils.ReadShort(pack, ptr);
			
			ptr += 2;
						
			packageVersions[i] = Utils.ReadShort(pack, ptr);	
			ptr += 2;
			
			// Skips the build byte, which only LoadPackagesToExport keeps.
			ptr++;

			for (int j = 0; j < assetNum; j++) {
				int assetType = pack[ptr ++];
				string assetName = Utils.ReadString(pack, ptr);
				assetName = DataLoader.GetFullName(assetName, (ASSET_TYPE)assetType);
				ptr += pack[ptr] + 1;
				
				var asset = new int[2];
				asset[0] = i;
				asset[1] = assetType;				
				
				// A name repeated in a later package replaces the earlier entry, so the last
				// package listing it wins.
				if(!assetList.ContainsKey(assetName))
					assetList.Add(assetName, asset); // (i, assetType)"i" for package Id, "t" for asset Type
				else
					assetList[assetName] = asset; //override
			}
			
			// Packages whose current version is already cached are left out of the download batch.
			if(RELEASE)
				if(!Caching.IsVersionCached(GetPackageUrl(i), packageVersions[i])) {
					downloadList.Add(i);
				}
		}
		
		if(RELEASE && downloadList.length > 0) {
			if(download) {
				float count = 0;
				float max = downloadList.length;
				// A failed download leaves count unchanged, so the same package is requested again
				// until it succeeds.
				while(count < max) {
					int pkg = (int)downloadList[(int)count];
					
					WWW www = WWW.LoadFromCacheOrDownload(GetPackageUrl(pkg), packageVersions[pkg]);			

					while (!www.isDone) {	
						downloadingProgress = ((count / max) + ((1 / max) * www.progress));
						yield return null;
					}
					
					downloadingProgress = -1;
								
					if (!string.IsNullOrEmpty(www.error)) {
						Debug.Log("An error has occured during download " + www.error);
						Debug.Log("Retrying");
						www.Dispose();
					} else {
						if(www.assetBundle != null) {
							// The bundle is only wanted in the cache, so it is unloaded together
							// with its objects right away.
							www.assetBundle.Unload(true);
						}
								   
						www.Dispose();
						System.GC.Collect();
						
						count++;
					}			
				}
			}
		}
	}
		
	public virtual void ClosePackage(){				
		if(openedPackage != -1) {
			openedPackage = -1;
			// Unload(false) frees the bundle but leaves objects already loaded from it alive.
			currentPackage.Unload(false);
			currentPackage = (AssetBundle)null;							
			System.GC.Collect();	
		}
	}
	
		public virtual string GetPackageUrl(int packageId) {
		// For example, urlRoot "R/" and package 3 give "R/data/3.a.dat" after Init; the version
		// passed along with this URL decides cache hits.
		return urlRoot + "data/" + packageId + "." + platformExt + ".dat";
	}
	
		public virtual IEnumerator OpenPackage(int packageId) {
		while(securityLock)
			yield return null;
		securityLock = true;
		
		ClosePackage();
		
		WWW www = null;
		
		bool downloadComplete = false;
		// Loops until a request comes back without error, retrying the same URL and version each
		// time.
		while( !downloadComplete ) {	
			// Checked before the request only so that progress is reported for real downloads and
			// not for cache hits.
			bool needDownload =  !Caching.IsVersionCached(GetPackageUrl(packageId), packageVersions[packageId]);				
			www = WWW.LoadFromCacheOrDownload(GetPackageUrl(packageId), packageVersions[packageId]);			

			while (!www.isDone) {	
				if(needDownload) downloadingProgress = www.progress;
				yield return null;
			}
		
			downloadingProgress = -1;
						
			if (!string.IsNullOrEmpty(www.error)) {
				Debug.Log("An error has occured during download " + www.error);
				Debug.Log("Retrying");
				Debug.Log(www.error);
				www.Dispose();
			} else {
				currentPackage = www.assetBundle;
				downloadComplete = true;
			}
		}
		
		openedPackage = packageId;		
		www.Dispose();
		
		securityLock = false;
	}
	
	public virtual void DumpAssetBundleContent(AssetBundle bundle) {
		Object[] assets = bundle.LoadAll ();
		Debug.Log (string.Format ("==== {0} [{1} assets] ====", bundle.name, assets.Length));
		foreach (Object ua in assets) {
			Debug.Log (ua.name + " " + ua.GetType ());
		}
	}
	
		/// <summary>
		/// Adds a type-specific prefix or suffix, so assetList keys and packageExport names share
		/// one form: "Sword" as WEAPON becomes "WeaponSword", and "Hero" as AVATAR becomes
		/// "Hero_Avatar".
		/// </summary>
		public static string GetFullName(string assetName, ASSET_TYPE assetType) {
		string newName = null;		
		switch(assetType) {
			case ASSET_TYPE.WEAPON:
			newName = "Weapon" + assetName;
			break;
			case ASSET_TYPE.BACKGROUND:
			newName = "Background" + assetName;
			break;
			case ASSET_TYPE.EFFECT:
			newName = "Effect" + assetName;
			break;		
			case ASSET_TYPE.AVATAR:
			newName = assetName + "_Avatar";
			break;
			default:
			newName = assetName;
			break;	
		}

		return newName;
	}

	public virtual void Main() {}
}
