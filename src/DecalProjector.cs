/*
 * Packs projector transforms into four matrices on the parent renderer's shared material. Each
 * decal's corner, axes and options are expressed in the renderer's local space. Refresh runs on
 * enable, in edit mode too, and hides the projector objects unless visualise is set. The matrices
 * are static and written to the shared material, so every renderer using that material gets the
 * same decals.
 */
using UnityEngine;

[ExecuteInEditMode]
public class DecalProjector : MonoBehaviour
{
    public MeshRenderer render;
    public Projector[] projectors;
    
    /// <summary>
    /// Per-decal settings: an invert flag, a sponsor index split into a grid cell, and the
    /// transform whose position, rotation and scale define the decal rectangle.
    /// </summary>
    [System.Serializable]
    public class Projector
    {
        public bool autoInvert;
        public int sponsorChoice; 
        public Transform transform;
    }
    
    public Vector4[] localPositions = new Vector4[8];
    public Vector4[] localU = new Vector4[8];
    public Vector4[] localV = new Vector4[8];
    public Vector4[] localForward = new Vector4[8];
    
    static Matrix4x4 projectionDataA;
    static Matrix4x4 projectionDataB;
    static Matrix4x4 projectionDataC;
    static Matrix4x4 projectionDataD;
    
    void Awake()
    {
    }
    
    void OnEnable()
    {
        Refresh(false);
    }
    
    void Refresh(bool visualise)
    {
        if (render == null)
            render = GetComponentInParent<MeshRenderer>();
        
        if (render && projectors != null)
        {
            // Reallocated at four entries on each refresh, so slots with no projector stay zero in
            // the matrices.
            localPositions = new Vector4[4];
            localU = new Vector4[4];
            localV = new Vector4[4];
            localForward = new Vector4[4];
            int index = 0;
            foreach (Projector p in projectors)
            {
                var tf = p.transform;
                if (tf)
                {
                    Vector3 lp = render.transform.worldToLocalMatrix.MultiplyPoint(tf.position);
                    Vector3 lu = render.transform.worldToLocalMatrix.MultiplyVector(tf.right);
                    Vector3 lv = render.transform.worldToLocalMatrix.MultiplyVector(tf.up);
                    
                    // Moves from the transform's centre to its corner by half the world scale
                    // along each axis.
                    lp -= lu * (tf.lossyScale.x * 0.5f);
                    lp -= lv * (tf.lossyScale.y * 0.5f);
                    
                    // Dividing by scale makes the projection of an offset from the corner onto lu
                    // or lv run from 0 to 1 across the decal.
                    lu /= tf.lossyScale.x;
                    lv /= tf.lossyScale.y;
                    
                    localPositions[index] = lp;
                    localU[index] = lu;
                    localV[index] = lv;
                    localForward[index] = render.transform.worldToLocalMatrix.MultiplyVector(tf.forward);
                    
                    // The w components carry extras: forward.w is fixed at 2, position.w is the
                    // invert flag, and V.w and U.w hold the sponsor cell.
                    localForward[index].w = 2f;
                    localPositions[index].w = p.autoInvert ? 1f : 0f;
                    // sponsorChoice indexes a five-column grid with integer division. E.g. 7 gives
                    // column 2 (u.w 0.4) and row 1 (v.w 0.8).
                    localV[index].w = (9 - p.sponsorChoice / 5) * 0.1f;
                    localU[index].w = (p.sponsorChoice % 5) * 0.2f;
                    
                    ++index;
                    
                    tf.gameObject.SetActive(visualise);
                }
            }
            
            // One matrix per decal, with rows for corner, U, V and forward.
            projectionDataA.SetRow(0, localPositions[0]);
            projectionDataA.SetRow(1, localU[0]);
            projectionDataA.SetRow(2, localV[0]);
            projectionDataA.SetRow(3, localForward[0]);
            
            projectionDataB.SetRow(0, localPositions[1]);
            projectionDataB.SetRow(1, localU[1]);
            projectionDataB.SetRow(2, localV[1]);
            projectionDataB.SetRow(3, localForward[1]);
            
            projectionDataC.SetRow(0, localPositions[2]);
            projectionDataC.SetRow(1, localU[2]);
            projectionDataC.SetRow(2, localV[2]);
            projectionDataC.SetRow(3, localForward[2]);
            
            projectionDataD.SetRow(0, localPositions[3]);
            projectionDataD.SetRow(1, localU[3]);
            projectionDataD.SetRow(2, localV[3]);
            projectionDataD.SetRow(3, localForward[3]);
            
            // These property names must match the ones the material's shader declares.
            render.sharedMaterial.SetMatrix("projectionDataA", projectionDataA);
            render.sharedMaterial.SetMatrix("projectionDataB", projectionDataB);
            render.sharedMaterial.SetMatrix("projectionDataC", projectionDataC);
            render.sharedMaterial.SetMatrix("projectionDataD", projectionDataD);
        }
    }
}
