/*
 * Defines the serializable data behind a car's bodyshell: its decal projection slots, the rig with
 * meshes, materials and mount points, the tuning ranges, a cosmetic price flag, and ownership per
 * tier. DecalData keeps four decal slots, each described by four Vector4 rows that ProjectionData
 * packs into one matrix per slot, while SetSponsors writes per-slot values into the spare w
 * components. BodyshellSettings turns the current front and rear wing tweak values into a
 * localised aero summary string.
 */
using System;
using UnityEngine;
using UnityEngine.Rendering;

#region Bodyshell Configuration

[System.Serializable]
public class PlayerCarAppearance : BaseContext
{
    public override string UID() { return "PCA"; }
}

[System.Serializable]
public class DecalData
{
    /// <summary>
    /// Rebuilds matrix i from slot i's position, U, V and forward rows, in that order. The same
    /// cached array is filled in place and returned on each call, so a caller holding an earlier
    /// result sees it change.
    /// </summary>
    public Matrix4x4[] ProjectionData()
    {
        for (int i = 0; i < 4; i ++)
        {
            projectionData[i].SetRow(0, localPositions[i]);
            projectionData[i].SetRow(1, localU[i]);
            projectionData[i].SetRow(2, localV[i]);
            projectionData[i].SetRow(3, localForward[i]);
        }
        return projectionData;
    }

    public Vector4[] localPositions = new Vector4[4];
    public Vector4[] localU = new Vector4[4];
    public Vector4[] localV = new Vector4[4];
    public Vector4[] localForward = new Vector4[4];

    /// <summary>
    /// Private cache filled only by ProjectionData; CloneFrom leaves it alone, since it is rebuilt
    /// from the row arrays on demand.
    /// </summary>
    Matrix4x4[] projectionData = new Matrix4x4[4];

    /// <summary>
    /// Copies four elements of each row array into this object's existing arrays. Both objects need
    /// arrays of at least four elements, or Array.Copy throws.
    /// </summary>
    public void CloneFrom(DecalData og)
    {
        Array.Copy(og.localPositions, localPositions, 4);
        Array.Copy(og.localU       , localU       , 4);
        Array.Copy(og.localV       , localV       , 4);
        Array.Copy(og.localForward , localForward , 4);
    }

    /// <summary>
    /// A sponsor index picks a cell in a grid five columns wide: the column (s % 5) * 0.2 goes into
    /// U.w and the row (9 - s / 5) * 0.1 into V.w, using integer division. For example, s = 7 gives
    /// U.w = 0.4 and V.w = 0.8. Each t value goes into the matching forward.w.
    /// </summary>
    public void SetSponsors(int s1, float t1, int s2, float t2, int s3, float t3, int s4, float t4)
    {
        localV[0].w = (9 - (s1 / 5)) * 0.1f;
        localU[0].w = (s1 % 5) * 0.2f;

        localV[1].w = (9 - (s2 / 5)) * 0.1f;
        localU[1].w = (s2 % 5) * 0.2f;

        localV[2].w = (9 - (s3 / 5)) * 0.1f;
        localU[2].w = (s3 % 5) * 0.2f;

        localV[3].w = (9 - (s4 / 5)) * 0.1f;
        localU[3].w = (s4 % 5) * 0.2f;

        localForward[0].w = t1;
        localForward[1].w = t2;
        localForward[2].w = t3;
        localForward[3].w = t4;
    }
}

[System.Serializable]
public class BodyshellRig
{
    public Mesh mesh;
    public Mesh frontWingMesh;
    public Vector3 frontWingMeshPos;
    public Mesh rearWingMesh;
    public Vector3 rearWingMeshPos;
    public Vector3 helmetPos;

    public Material[] materials;
    public Vector3[] wheelPlacement;

    public DecalData originalChassisDecalData;
    public DecalData originalFrontWingDecalData;
    public DecalData originalRearWingDecalData;

    public DecalData chassisDecalData;
    public DecalData frontWingDecalData;
    public DecalData rearWingDecalData;

    public Vector3 exhaust1Pos;
    public Quaternion exhaust1Rot;
    public Vector3 exhaust2Pos;
    public Quaternion exhaust2Rot;

    public Vector3 tailLightPos;
    public Quaternion tailLightRot;

    public int steeringWheelVariant = 0;
}

[System.Serializable]
public class BodyshellSettings
{
    public Vector2Int compLevelRange;
    public Vector2 topSpeedRange;
    public Vector2 handlingRange;
    public Vector2 frontWingLiftRange;
    public Vector2 frontWingDragRange;
    public Vector2 rearWingLiftRange;
    public Vector2 rearWingDragRange;

    /// <summary>
    /// Front and rear values less than 4 apart count as balanced, graded low below 6, medium below
    /// 11 and high otherwise. Otherwise the larger wing decides the label: oversteer for front and
    /// understeer for rear, low below 8. For example, front 9 and rear 3 differ by 6, front is
    /// larger and 9 is not below 8, so the result is OVERSTEER_HIGH.
    /// </summary>
    public void UpdateAeroSummary()
    {
        string desc = "";
        if (Mathf.Abs(TWK.FrontWing - TWK.RearWing) < 4)
        {
            if (TWK.FrontWing < 6)
            {
                desc = "[SETUP_AERO_BALANCED_LOW]";
            }
            else
            {
                if (TWK.FrontWing < 11)
                    desc = "[SETUP_AERO_BALANCED_MED]";
                else
                    desc = "[SETUP_AERO_BALANCED_HIGH]";
            }
        }
        else
        {
            if (TWK.FrontWing > TWK.RearWing)
            {
                if (TWK.FrontWing < 8)
                    desc = "[SETUP_AERO_OVERSTEER_LOW]";
                else
                    desc = "[SETUP_AERO_OVERSTEER_HIGH]";
            }
            else
            {
                if (TWK.RearWing < 8)
                    desc = "[SETUP_AERO_UNDERSTEER_LOW]";
                else
                    desc = "[SETUP_AERO_UNDERSTEER_HIGH]";
            }
        }

        TWK.AeroSummary = Locale.Get(desc, false);
    }
}

[System.Serializable]
public class CosmeticShell
{
    public int cost;
    public bool owned;
}

[System.Serializable]
public class Bodyshell
{
    public GameObject[] templates;
    public BodyshellRig[] rigs;
    public bool owned;
    public bool[] tierAvailability;

    /// <summary>
    /// True only when the shell is owned and flagged for this tier. The tier must be a valid index
    /// into tierAvailability.
    /// </summary>
    public bool Available(int tier)
    {
        return tierAvailability[tier] && owned;
    }
}

#endregion
