/*
 * Pairs a loaded AssetBundle with a public reference count, which starts at 1 for its creator.
 */
using UnityEngine;

namespace SimpleFramework.Manager
{
    public class AssetBundleInfo
    {
        public AssetBundle m_AssetBundle;
        public int m_ReferencedCount;

        public AssetBundleInfo(AssetBundle assetBundle)
        {
            m_AssetBundle = assetBundle;
            m_ReferencedCount = 1;
        }
    }
}
