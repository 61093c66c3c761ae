/*
 * Caches JSON asset data fetched from a remote server and writes it onto registered Unity objects.
 * Awake loads an encrypted bundled manifest of asset CRCs and an encrypted local manifest of data
 * already downloaded. When the base class reports on the remote data, the server's "crcs" list is
 * compared against both, and each asset whose CRC differs is queued. Update runs one download
 * coroutine at a time from that queue. Each verified download is saved locally and, once nothing
 * else is queued, applied to the registered objects.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.Security.Cryptography;
using System.IO;
using Object = UnityEngine.Object;

namespace ElneRex.RemoteData
{
    public class cRemoteAssetData : cRemoteData
    {
        private struct sRemoteAsset
        {
			public string assetName;
			public string crc;

			public sRemoteAsset(string strName, string strCrc)
			{
				assetName	= strName;
				crc 		= strCrc;
			}
        }

		/// <summary>
		/// Raised after each verified download with the name, the JSON text and whether it was the
		/// last queued asset; starts as an empty lambda so it can be invoked without a null check.
		/// </summary>
		public static Action<string, string, bool> OnAssetDataDownloaded = (string a, string b, bool c) => { };

        /// <summary>
        /// One shared key, so every instance of this class reads and writes the same stored suffix,
        /// kept with its leading underscore.
        /// </summary>
        private readonly static string ASSET_VARIANT_SUFFIX_KEY = "ElneRex/RemoteData/VariantSuffix";

        /// <summary>
        /// Consumed from the front by Update; a name can appear more than once, and a finished
        /// download removes every copy.
        /// </summary>
        private List<sRemoteAsset> m_AssetsToProcess   = new List<sRemoteAsset>();
		private List<string> m_NewAssets			   = new List<string>();
        /// <summary>
        /// Keyed by object name without "(Clone)" plus ".json", so only one object is kept per
        /// name.
        /// </summary>
        private Dictionary<string, Object> m_RegisteredObj = new Dictionary<string, Object>();

        /// <summary>
        /// Ensures only one download coroutine runs; every exit path of DoAssetDownload resets it
        /// to IDLE.
        /// </summary>
        private cRemoteData.eDownloadStatus m_AssetDownloadStatus;

        /// <summary>
        /// Name to CRC only, from the bundled file; it decides whether a download is needed but
        /// supplies no data to objects.
        /// </summary>
        private Dictionary<string, string> m_BaseAssetManifest                 = new Dictionary<string, string>();
        /// <summary>
        /// Name to a dictionary holding "assetData" (downloaded JSON) and "crc"; this is what gets
        /// saved to m_AssetManifestFile and applied to objects.
        /// </summary>
        private Dictionary<string, Dictionary<string, string>> m_AssetManifest = new Dictionary<string, Dictionary<string, string>>();

        private string m_AssetManifestFile   = string.Empty;
        private string m_AssetVariantSuffix  = string.Empty;
        private bool m_bRefreshAssets        = false;

        private StringBuilder m_AssetVariantName = new StringBuilder(128);

        void Awake()
        {
            // Built from m_CRCName so each data set keeps its own file; it must be set before
            // LoadManifest reads it.
            m_AssetManifestFile = Application.persistentDataPath + "/" + m_CRCName + "_manifest " + ".dat";

			LoadManifest();

            m_AssetVariantSuffix = PlayerPrefs.GetString(ASSET_VARIANT_SUFFIX_KEY, string.Empty);
            Debug.Log("cRemoteAssetData: " + m_CRCName + " variant suffix is currently " + (m_AssetVariantSuffix != null && m_AssetVariantSuffix.Length > 0 ? m_AssetVariantSuffix : "not set"));
        }

        void Update()
        {
            // Setting DOWNLOADING first keeps later frames from starting a second coroutine; the
            // head entry stays queued until the coroutine removes it.
            if (m_AssetsToProcess.Count > 0 && m_AssetDownloadStatus == eDownloadStatus.IDLE)
            {
                m_AssetDownloadStatus = eDownloadStatus.DOWNLOADING;
                StartCoroutine(DoAssetDownload(m_AssetsToProcess[0].assetName, m_AssetsToProcess[0].crc));
            }

            if (m_bRefreshAssets)
            {
                RefreshAssets();
            }
        }

        /// <summary>
        /// Example: "b" becomes "_b", and null or empty clears the suffix. Only a real change is
        /// persisted, and it forces every registered object to be reapplied.
        /// </summary>
        public void SetVariantSuffix(string strSuffix)
        {
            var strNewSuffix = (strSuffix != null && strSuffix.Length > 0) ? "_" + strSuffix : string.Empty;
            if (strNewSuffix != m_AssetVariantSuffix)
            {
                Debug.Log("cRemoteAssetData: Switching to " + m_CRCName + " variant suffix " + strSuffix);
                m_AssetVariantSuffix = strNewSuffix;
                PlayerPrefs.SetString(ASSET_VARIANT_SUFFIX_KEY, strNewSuffix);

                RefreshAssets(true);
            }
        }

        /// <summary>
        /// Overwrites objAsset's fields from manifest JSON with JsonUtility.FromJsonOverwrite,
        /// trying the variant first. Example: "Enemy.json" with suffix "_b" looks up
        /// "Enemy.json_b", then falls back to "Enemy.json".
        /// </summary>
        private bool RefreshAssetObject(string strAssetName, Object objAsset)
        {
            // return FALSE if we're here because we've failed to find the right asset data before falling back to the original
            if (m_AssetVariantSuffix != null && m_AssetVariantSuffix.Length > 0)
            {
                m_AssetVariantName.Clear();
                m_AssetVariantName.Append(strAssetName);
                m_AssetVariantName.Append(m_AssetVariantSuffix);
                var strAssetVariantName = m_AssetVariantName.ToString();
                if (m_AssetManifest.ContainsKey(strAssetVariantName))
                {
                    Debug.Log("cRemoteAssetData: Using " + m_CRCName + " variant file " + strAssetVariantName);
                    JsonUtility.FromJsonOverwrite(m_AssetManifest[strAssetVariantName]["assetData"], objAsset);
                    return true;
                }
            }

            if (m_AssetManifest.ContainsKey(strAssetName))
            {
                JsonUtility.FromJsonOverwrite(m_AssetManifest[strAssetName]["assetData"], objAsset);
                return true;
            }

            return false;
        }

        public bool RegisterAsset(Object objAsset)
        {
            if (objAsset != null)
            {
                // Example: "Enemy(Clone)" maps to "Enemy.json". The object is registered even when
                // no data exists yet, so a later download can still reach it. A second object with
                // that name replaces the first.
                string strAssetName      = objAsset.name.Replace("(Clone)", string.Empty) + ".json";
                m_RegisteredObj[strAssetName] = objAsset;

                if (RefreshAssetObject(strAssetName, objAsset))
                {
                    return true;
                }
            }

            return false;
        }

        public void UnregisterAsset(Object objAsset)
        {
            if (objAsset != null)
            {
                // Removes whatever object is registered under this name, even if it is a different
                // instance than objAsset.
                string strAssetName      = objAsset.name.Replace("(Clone)", string.Empty) + ".json";
                m_RegisteredObj.Remove(strAssetName);
            }
        }

        public void UnregisterAllAssets()
        {
            m_RegisteredObj.Clear();
        }

        /// <summary>
        /// Forced refresh reapplies every registered object; the normal path reapplies only
        /// registered names downloaded since the last refresh. Both paths clear the new-asset list,
        /// so an asset registered after this gets its data from RegisterAsset.
        /// </summary>
        public void RefreshAssets(bool bForce = false)
        {
            if (bForce)
            {
                foreach (var registeredAsset in m_RegisteredObj)
                {
                    RefreshAssetObject(registeredAsset.Key, registeredAsset.Value);
                }
            }
            else
            {
                for (var i = 0; i < m_NewAssets.Count; i++)
                {
                    if (m_RegisteredObj.ContainsKey(m_NewAssets[i]))
                    {
                        RefreshAssetObject(m_NewAssets[i], m_RegisteredObj[m_NewAssets[i]]);
                    }
                }
            }

            m_NewAssets.Clear();
            m_bRefreshAssets = false;
        }

        /// <summary>
        /// Both outcomes re-run the CRC comparison, so assets still out of date are queued again
        /// even when the remote data is unchanged.
        /// </summary>
        protected override void DataHasNotChanged()
        {
            ProcessAssetsJson();
            base.DataHasNotChanged();
        }

        protected override void DataHasChanged()
        {
            ProcessAssetsJson();
            base.DataHasChanged();
        }

        private void ProcessAssetsJson()
        {
            Dictionary<string,object> remoteData = ParseJsonString();

            // Without a "crcs" list, all downloaded data is dropped and the empty manifest saved,
            // so CRC lookups fall back to the bundled manifest.
            if (remoteData == null || !remoteData.ContainsKey("crcs"))
            {
                // Clear manifest file
                m_AssetManifest.Clear();
                SaveManifest();
                return;
            }

            Dictionary<string, object> assetData = (Dictionary<string, object>)remoteData["crcs"];

            // Filter out the ".key" data
            assetData.RemoveAll((adKey, adVal) => adKey.StartsWith("."));

            // Remove any entries in the manifest that no-longer exist in the new set of data
            List<string> badEntries = new List<string>();
            // Keys are collected first because a Dictionary cannot change while it is being
            // enumerated; the manifest is saved only if something was removed.
            foreach(var entry in m_AssetManifest)
            {
                if (!assetData.ContainsKey(entry.Key))
                {
                    badEntries.Add(entry.Key);
                }
            }

            if (badEntries.Count > 0)
            {
                for(var i = 0; i < badEntries.Count; i++)
                {
                    m_AssetManifest.Remove(badEntries[i]);
                }

                SaveManifest();
            }

            // Compare the crcs of all assets in the json with that in the local storage
            foreach (var entry in assetData)
            {
                // Example: the bundled manifest has "Enemy.json" as "123" and the server lists
                // "456", so the asset is queued expecting "456". An asset with no stored CRC is
                // queued too, and names already queued are added again.
                string expectedValue = entry.Value.ToString();
                string assetCRC      = GetAssetCRCValue(entry.Key);

                if (string.IsNullOrEmpty(assetCRC) || String.Compare(assetCRC, expectedValue) != 0)
                {
                    // It's different, so trigger a download
                    m_AssetsToProcess.Add(new sRemoteAsset(entry.Key, expectedValue));
                }
            }
        }

        /// <summary>
        /// The downloaded manifest wins over the bundled one; an empty result forces a download.
        /// </summary>
        private string GetAssetCRCValue(string assetName)
        {
            Dictionary<string, string> manifestAsset;
            if (m_AssetManifest.TryGetValue(assetName, out manifestAsset))
            {
                return manifestAsset["crc"];
            }

            string baseAssetCRC;
            if (m_BaseAssetManifest.TryGetValue(assetName, out baseAssetCRC))
            {
                return baseAssetCRC;
            }

            return string.Empty;
        }

        /// <summary>
        /// Replaces the whole entry. With bSave false, LoadManifest can rebuild the dictionary
        /// without rewriting the file once per entry.
        /// </summary>
        private void SetAsset(string assetName, string assetData, string crcValue, bool bSave = true)
        {
            Dictionary<string, string> assetDict = new Dictionary<string, string>();
            assetDict["assetData"]               = assetData;
            assetDict["crc"]                     = crcValue;

            m_AssetManifest[assetName]           = assetDict;

            if (bSave)
            {
                SaveManifest();
            }
        }

        /// <summary>
        /// Only logs and may set the refresh flag; removing the asset from the queue and resetting
        /// the status are left to the caller.
        /// </summary>
        private void AssetDownloadFailed(string assetName, string error)
        {
            Debug.LogError("cRemoteAssetData: " + assetName + " download failed: " + error);

            // A failed last download still ends the batch, so the assets downloaded before it
            // reach their registered objects.
            if (m_AssetsToProcess.TrueForAll(sasset => sasset.assetName == assetName))
            {
                m_bRefreshAssets = true;
            }
        }

        /// <summary>
        /// Component path, then m_CRCName, "/files/" and the asset name; no separator is added
        /// after the component path.
        /// </summary>
        private string GetAssetDownloadPath(string assetName)
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(cMasterManager.GetInstance().m_RemoteDataManager.GetComponentPath());
            sb.Append(m_CRCName);
            sb.Append("/files/");
            sb.Append(assetName);
            return sb.ToString();
        }
        
        private string GetAssetFileName(string assetName)
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(Application.persistentDataPath);
            sb.Append("/");
			sb.Append(m_CRCName);
			sb.Append("_files_");
            sb.Append(assetName);
            return sb.ToString();
        }

        private void RemoveAssetFromManifest(string assetName)
        {
            // Remove this asset from the manifest.
            m_AssetManifest.Remove(assetName);
        }

        /// <summary>
        /// Both files are decrypted with a key Base64-decoded from FatApp.GetUniqueGameID(), the
        /// same key SaveManifest encrypts with.
        /// </summary>
        private void LoadManifest()
        {
            byte[] key = Convert.FromBase64String(FatApp.GetUniqueGameID());

            // Load the base manifest to determine all the crc values, and then load in any downloaded data from the local!
            // We need to load the base manifest data
            // Load file contents into string
            // Deserialise into a dictionary.


            string strJsonValue; string jsonFile = Application.streamingAssetsPath + "/RemoteAssetManifest.dat";
            byte[] bytes = null;
            // On Android, streaming assets sit inside the APK and cannot be read with File, so WWW
            // is used; the empty loop blocks the frame until the request completes.
            if (Application.platform == RuntimePlatform.Android)
            {
                var request = new WWW(jsonFile);
                while (!request.isDone) { }
                bytes = request.bytes;
            }
            else
            {
                bytes = File.ReadAllBytes(jsonFile);
            }
            MemoryStream ms = new MemoryStream(bytes, 0, bytes.Length);
            using (CryptoStream cryptoStream = StreamEncryption.CreateDecryptionStream(key, ms))
            {
                StreamReader sr = new StreamReader(cryptoStream);
                strJsonValue = sr.ReadToEnd();
                cryptoStream.Close();
            }
            ms.Close();

            m_BaseAssetManifest.Clear();
            // A flat JSON object of name to CRC; values are stored with ToString so they compare
            // as text with the server's values.
            Dictionary<string, System.Object> remoteData = Facebook.MiniJSON.Json.Deserialize(strJsonValue) as Dictionary<string, System.Object>;
            foreach (var item in remoteData)
            {
                m_BaseAssetManifest.Add(item.Key, item.Value.ToString());
            }

            // Try loading the updated manifest
            if (File.Exists(m_AssetManifestFile))
            {
                m_AssetManifest.Clear();
                try
                {
                    using (FileStream fs = File.Open(m_AssetManifestFile, FileMode.Open))
                    {
                        using (CryptoStream cryptoStream = StreamEncryption.CreateDecryptionStream(key, fs))
                        {
                            StreamReader sr = new StreamReader(cryptoStream);
                            string value = sr.ReadToEnd();
                            // Same shape that SaveManifest writes: each key maps to an object with
                            // "assetData" and "crc".
                            Dictionary<string, System.Object> manifest = Facebook.MiniJSON.Json.Deserialize(value) as Dictionary<string, System.Object>;
                            foreach (var item in manifest)
                            {
                                Dictionary<string, object> manifestVal = item.Value as Dictionary<string, object>;
                                SetAsset(item.Key, manifestVal["assetData"] as string, manifestVal["crc"] as string, false);
                            }
                            m_bRefreshAssets = true;

							cryptoStream.Close();
                        }
                        fs.Close();
                    }
                }
                catch (Exception)
                {
                    // A file cut short, e.g. by the app being killed while saving, is dropped so the
                    // next launch starts from the base manifest.
                    m_AssetManifest.Clear();
                    File.Delete(m_AssetManifestFile);
                }
            }
        }

        /// <summary>
        /// Rewrites the whole manifest each time; FlushFinalBlock writes the last padded cipher
        /// block before the streams close. A failure is only logged, leaving memory and disk
        /// different until the next successful save.
        /// </summary>
        private void SaveManifest()
        {
            try
            {
                string json = Facebook.MiniJSON.Json.Serialize(m_AssetManifest);
                using (FileStream fs = File.Create(m_AssetManifestFile))
                {
                    byte[] key = Convert.FromBase64String(FatApp.GetUniqueGameID());
                    using (CryptoStream cryptoStream = StreamEncryption.CreateEncryptionStream(key, fs))
                    {
                        byte[] encodedValue = System.Text.Encoding.UTF8.GetBytes(json);
                        cryptoStream.Write(encodedValue, 0, encodedValue.Length);

                        cryptoStream.FlushFinalBlock();
                        cryptoStream.Close();
                    }
                    fs.Close();
                }
            }
            catch
            {
                Debug.LogError("Error trying to save " + m_AssetManifestFile);
            }
        }

		private IEnumerator DoAssetDownload(string assetName, string expectedCRCValue)
		{
			UTF8Encoding encoding = new UTF8Encoding();

            string url = GetAssetDownloadPath(assetName);
            if (url.Length == 0)
            {
                m_AssetsToProcess.RemoveAll(sasset => sasset.assetName == assetName);
                m_AssetDownloadStatus = eDownloadStatus.IDLE;
                yield break;
			}

			if (cMasterManager.GetInstance().m_RemoteDataManager.m_AddRandomSeedToAvoidCache)
			{
				// The int overload of Random.Range excludes the upper bound; the ?rnd= value makes
				// each request URL distinct.
				int randomInt = UnityEngine.Random.Range(10000000, 999999999);
        		string randomSeed = "?rnd=" + randomInt.ToString();
        		url += randomSeed;
			}

            WWW request = new WWW(url);
			yield return request;

			// The manifest is left untouched, so the asset keeps its old CRC and is queued again
			// at the next comparison.
			if (!request.isDone || !string.IsNullOrEmpty(request.error))
			{
				AssetDownloadFailed(assetName, request.error);
                m_AssetsToProcess.RemoveAll(sasset => sasset.assetName == assetName);
                m_AssetDownloadStatus = eDownloadStatus.IDLE;
                yield break;
			}

			try
			{
				//Setup CRC value
                var crc32 = new Crc32();
				// Hashes the UTF-8 bytes of the response text and casts the result to int before
				// formatting, so the expected value must use that same signed decimal form.
				var hashInt = (int)crc32.ComputeChecksum(encoding.GetBytes(request.text));
				var hash = hashInt.ToString();
				
				// Compare CRC with expected value
                if (String.Compare(hash, expectedCRCValue) != 0)
				{
	                AssetDownloadFailed(assetName, "CRC Mismatch");
	                m_AssetsToProcess.RemoveAll(sasset => sasset.assetName == assetName);
	                m_AssetDownloadStatus = eDownloadStatus.IDLE;
	                yield break;
				}

				// Cache locally
				SetAsset(assetName, request.text, hash);
				m_NewAssets.Add(assetName);

				// Only the last queued item sets the refresh flag. Registered objects are then
				// updated once per batch. Copies of this asset queued again count as this item.
				var bComplete = m_AssetsToProcess.TrueForAll(sasset => sasset.assetName == assetName);

				// Trigger 'downloaded event'
				OnAssetDataDownloaded(assetName, request.text, bComplete);
				if(bComplete)
				{
					m_bRefreshAssets = true;
				}
			}
			catch (Exception e)
			{
				AssetDownloadFailed(assetName, e.Message);
			}
            
            // Clears every queued copy of this name and frees the queue for the next Update.
            m_AssetsToProcess.RemoveAll(sasset => sasset.assetName == assetName);
            m_AssetDownloadStatus = eDownloadStatus.IDLE;
			yield break;

		}
	}
}
