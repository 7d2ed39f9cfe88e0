/*
 * Swaps one face-expression material onto an object's renderer, indexing the expression array that
 * ReadMaterial loaded. It acts only for MaterialID 3, which writes the chosen expression into slot
 * four and keeps the renderer's first three materials. Any other MaterialID leaves the object
 * unchanged.
 */
using UnityEngine;

/// <summary>
/// 更换头部材质
/// </summary>
public class ReplacementSkin : MonoBehaviour
{
    public static ReplacementSkin _ReplacementSkin;
    /// <summary>
    /// One four-slot array is reused by every call and handed to the renderer each time.
    /// </summary>
    Material[] material = new Material[4];

    private void Awake()
    {
        _ReplacementSkin = this;
    }
    /// <summary>
    /// 替换面部材质
    /// </summary>
    public void ReplacementFace(GameObject Obj,int MaterialID=0,int Id=0)
    {
        if (Obj == null)
        {
            Debug.Log("更换材质对象为空--ReplacementSkin");
            return;
        }
        //获取mesh render     
        Renderer r = Obj.GetComponent<Renderer>();
        // Obj must carry a Renderer with at least three materials, and Id must be within
        // FaceExpression_P, or the indexing throws.
        if (MaterialID == 3)
        {

            material[0] = r.materials[0];
            material[1] = r.materials[1];
            material[2] = r.materials[2];
            // Depends on ReadMaterial's Start having run, because that is where FaceExpression_P
            // is loaded.
            material[3] = ReadMaterial._ReadMaterial.FaceExpression_P[Id];

            r.materials = material;
            
        }
    }
}
