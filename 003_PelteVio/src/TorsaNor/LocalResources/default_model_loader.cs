/*
 * Registers the bundled local model assets with LocalModel at most once per run. _try_load sets a
 * static flag, then loads every LocalModel under the default v3_0 resource folder, plus the
 * windows subfolder of default v2_0.
 */
using TorsaNor.DAL.local;

using UnityEngine;
namespace TorsaNor.LocalResources
{
    public class default_model_loader
    {
        static bool loaded = false;
        static void _load_v3()
        {
            Debug.Log("正在加载  default v3.0   的模型资源");
            LocalModel.RegistrationModels(Resources.LoadAll<LocalModel>("local_model/default v3_0"));
            LocalModel.RegistrationModels(Resources.LoadAll<LocalModel>("local_model/default v2_0/windows"));
            Debug.Log("已成功加载  default v3.0   的模型资源  ");

        }
        static void _load_v2()
        {
            Debug.Log("正在加载  default v2.0   的模型资源");
            LocalModel.RegistrationModels(Resources.LoadAll<LocalModel>("local_model/default v2_0"));
            Debug.Log("已成功加载  default v2.0   的模型资源  ");

        }
        static void _load_v1()
        {
            Debug.Log("正在加载  default v1.0   的模型资源");
            LocalModel.RegistrationModels(Resources.LoadAll<LocalModel>("local_model/default v1_0"));
            Debug.Log("已成功加载  default v1.0   的模型资源  ");

        }
        /// <summary>
        /// The flag is set before loading, so a load that throws is not retried on later calls.
        /// </summary>
        public static void _try_load()
        {
            if (!loaded)
            {
                loaded = true;
                _load_v3();
            }
        }
        [RuntimeInitializeOnLoadMethod]
        static void _init()
        {
        }
    }
}
