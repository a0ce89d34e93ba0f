using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using PelteVio;
using TorlaDex;

namespace TorsaNor.UI.catalog
{
    // 各个地方挂载此脚本用来复制你爱购物那个目录 注意此为接口层---》 注意接口层和逻辑层的定义  会打乱架构
    [ExecuteInEditMode]
    [AddComponentMenu("TorsaNor/UI/catalog/mui_catalog_hard")]
    public class mui_catalog_hard : GalbevelUIComponent
    {
       
    }
}
