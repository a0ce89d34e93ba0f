using ElraNix.DataNotConfuser;
using UnityEngine;

namespace ElraNix
{
    /// <summary>
    /// A placed model's component that carries its product (missing from the tree; written from its callers).
    /// LoadProductBaseData fetches the product's details by its goods id through APIConnection; m_LoadingState
    /// tells whether they have come.
    /// </summary>
    public class ProductBaseDataBehaviour : MonoBehaviour
    {
        public ProductBaseData productBaseData;
        public LoadingState m_LoadingState;

        public void setData(ProductBaseData _data)
        {
            productBaseData = _data;
            m_LoadingState = LoadingState.Loaded;
        }

        public void LoadProductBaseData(string _goods_id)
        {
            productBaseData = new ProductBaseData { goods_id = _goods_id };
            m_LoadingState = LoadingState.Loading;
            StartCoroutine(LoadThread());
        }

        System.Collections.IEnumerator LoadThread()
        {
            yield return StartCoroutine(APIConnection.instance.loadProductDetailsDataThread(productBaseData));
            m_LoadingState = productBaseData.goods_name != null ? LoadingState.Loaded : LoadingState.LoadWithError;
        }
    }
}
