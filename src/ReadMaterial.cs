using UnityEngine;
using UnityEngine.UI;

public class ReadMaterial : MonoBehaviour
{
    public static ReadMaterial _ReadMaterial;
    static Material[] FaceExpression1;
    public Material[] FaceExpression_P;
    public Material[] FaceColor_P;
    public Material[] Body_P;
    public void Awake()
    {
        _ReadMaterial = this;
    }
    void Start()
    {
        FaceExpression1 = Resources.LoadAll<Material>("FaceExpressionMateial1");
        // This replaces any Inspector array. ReplacementFace reads this field, so it depends on
        // Start having run.
        FaceExpression_P = FaceExpression1;
    }
}
