using UnityEngine;
//方向光光照强度封装--继承MiaoLight
public class MiaoSunLight : MiaoLight
{
}
