/*
 * Loads asset bundles from files under BaseDownloadingURL and caches each one by name, counting
 * how many times it was requested. Both operation types finish synchronously: the bundle and asset
 * are loaded when the operation is created, and MoveNext returns false at once, so yielding on one
 * never waits for loading. BaseDownloadingURL must be set before the first load, including any
 * trailing separator, because it is joined to the name by plain concatenation.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace SimpleFramework.Manager
{
    /// <summary>
    /// 资源管理器：从资源包目录加载 AssetBundle 及其中的资源
    /// </summary>
    public class ResourceManager : MonoBehaviour
    {
        private static readonly Dictionary<string, AssetBundleInfo> m_LoadedAssetBundles = new Dictionary<string, AssetBundleInfo>();

        public static string BaseDownloadingURL { get; set; }

        public static AssetBundleManifestOperation Initialize(string manifestAssetBundleName)
        {
            LoadAssetBundle(manifestAssetBundleName);
            return new AssetBundleManifestOperation();
        }

        public static AssetBundleAssetOperation LoadAssetAsync(string assetBundleName, string assetName, Type type)
        {
            AssetBundleInfo info = LoadAssetBundle(assetBundleName);
            // A name that is not in the bundle leaves the operation holding null, and GetAsset
            // then returns null.
            return new AssetBundleAssetOperation(info.m_AssetBundle.LoadAsset(assetName, type));
        }

        private static AssetBundleInfo LoadAssetBundle(string assetBundleName)
        {
            AssetBundleInfo info;
            if (m_LoadedAssetBundles.TryGetValue(assetBundleName, out info))
            {
                // A cached bundle is reused, and only its reference count grows.
                info.m_ReferencedCount++;
                return info;
            }
            // LoadFromFile returns null on failure, and that result is cached like any other.
            info = new AssetBundleInfo(AssetBundle.LoadFromFile(BaseDownloadingURL + assetBundleName));
            m_LoadedAssetBundles[assetBundleName] = info;
            return info;
        }
    }

    /// <summary>
    /// 资源包清单加载（同步完成）
    /// </summary>
    public class AssetBundleManifestOperation : IEnumerator
    {
        public object Current
        {
            get { return null; }
        }

        public bool MoveNext()
        {
            return false;
        }

        public void Reset()
        {
        }
    }

    /// <summary>
    /// 资源加载（同步完成），GetAsset 取得资源
    /// </summary>
    public class AssetBundleAssetOperation : IEnumerator
    {
        private readonly UnityEngine.Object m_Asset;

        public AssetBundleAssetOperation(UnityEngine.Object asset)
        {
            m_Asset = asset;
        }

        public T GetAsset<T>() where T : UnityEngine.Object
        {
            // The as cast returns null when the loaded asset is not of type T.
            return m_Asset as T;
        }

        public object Current
        {
            get { return null; }
        }

        public bool MoveNext()
        {
            return false;
        }

        public void Reset()
        {
        }
    }
}
