/*
 * An empty Unity component listed under TorsaNor/Local/mapping_material in the component menu.
 */
using UnityEngine;

namespace TorsaNor.DAL.local
{
    [AddComponentMenu("TorsaNor/Local/mapping_material")]
    public class LocalMaterial : MonoBehaviour
    {
    }




}
