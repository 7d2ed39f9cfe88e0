/*
 * Shares three material arrays through a static handle set in Awake; Start fills only the
 * face-expression array, loading it from a Resources folder.
 */
using UnityEngine;
using UnityEngine.UI;

public class ReadMaterial : MonoBehaviour
{
    public static ReadMaterial _ReadMaterial;
    public Material[] FaceExpression_P;
    public Material[] FaceColor_P;
    public Material[] Body_P;
    public void Awake()
    {
        _ReadMaterial = this;
    }
    void Start()
    {
        // Loaded in Start, so a lookup during any Awake finds this array still null or empty.
        FaceExpression_P = Resources.LoadAll<Material>("FaceExpressionMateial1");
    }
}
