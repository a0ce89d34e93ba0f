/*
 * Mutable record for one bundle, shared by ModelManager's dictionary and AssetBundleDownloader,
 * which writes its progress, state and loaded instance. The one-name constructor leaves abs_url
 * null, a field model downloads do not use.
 */
using ElraNix.DataNotConfuser;
using UnityEngine;

namespace ElraNix
{
    public class SingleBundleManager
    {
        public enum BundleType { Model, Scene }
        public string modelName;

        public string abs_url;
        public BundleType _type;
        public GameObject prefabInstance;
        public float progress;
        public LoadingState state;
        public int version;
        public SingleBundleManager(string _model_name, BundleType type = BundleType.Model)
        {
            modelName = _model_name;
            _type = type;
        }

        public SingleBundleManager(string _model_name, string _abs_url, BundleType type)
        {
            modelName = _model_name;
            abs_url = _abs_url;
            _type = type;
        }

    } // end of SingleBundleManager

} // end of namespace ElraNix
