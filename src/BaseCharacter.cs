using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using System;

[Serializable]
public class BaseCharacter : BaseContext
{
    [Header("Base Character Config values (static throughout career)")]
    public string firstName;
    public string lastName;
    public string tla;
    public string appearanceCode;
    public GameObject appearance;
    public string description;
    [HideInInspector]
    public string fullNameHidden;
    public string roleString;
    [Tooltip("M = male, F = female, other values reserved for expansion")]
    public string gender;
    public Material skinMaterial;
    [Tooltip("The text key prefixes of custom random demands from this character or sponsor (if any)")]
    public List<string> demandPrefixes;

    [Space(10)]
    [Header("Runtime values (info only; do not edit)")]
    public int id;
    public float happiness;
    public float displayedHappiness;
    public int injured; // <= 0 means not injured, bigger number means how much injury time left

    public static GameObject InstantiateAppearance(IContext bc, bool showHelmet, bool showShoulders, Transform parent = null)
    {
        GameObject go = UnityEngine.Object.Instantiate(bc["Appearance"] as GameObject);

        if (showShoulders)
        {
            GameObject shoulders;
            shoulders = go.FindInChildren("Shoulders_All_Attire");
            if (!shoulders)
            {
                shoulders = go.FindInChildren("Shoulders");
            }
            if (shoulders)
            {
                Material shouldersMat = bc["SuitMaterial"] as Material;
                if (shouldersMat)
                {
                    shoulders.GetComponent<MeshRenderer>().material = shouldersMat;
                }
            }
        }

        go.transform.position = Vector3.zero;
        go.transform.rotation = Quaternion.identity;
        if (parent)
        {
            go.transform.SetParent(parent, false);
        }

        CustomCharacter cc = go.GetComponent<CustomCharacter>();
        if (cc)
        {
            cc.showHelmet = showHelmet;
            cc.showShoulders = showShoulders;
            cc.FeedAppearance(bc);
        }

        DriverFeed df = go.GetComponent<DriverFeed>();
        if (df)
        {
            df.showHelmet = showHelmet;
            df.showShoulders = showShoulders;
        }

        go.SetActive(true);

        return go;
    }

    public override string ListProperties()
    {
        return "FirstName LastName FullName(R) Happiness Gender GenderString(R) EmotionString(R) Expression(R)";
    }

    public static float ClampHappiness(float h)
    {
        return Mathf.Clamp(h, -4.0f, 3.0f);
    }

    public string HappinessToExpression()
    {
        if (injured > 0)
        {
            return "Injured";
        }
        else if (happiness < -3.0f)
        {
            return "Fuming";
        }
        else if (happiness <= -1.0f)
        {
            return "Angry";
        }
        else if (happiness >= 1.0f)
        {
            return "Happy";
        }

        return "Neutral";
    }

    public virtual string HappinessToEmotion()
    {
        int key = (int)Mathf.Clamp(happiness, -4, 3);
        return Locale.Get("[STAFFREL" + key + "]");
    }

    public GameObject Appearance() {

        if (appearance == null)
        {
            appearance = PlayerHeadGenerator.Inst.Generate(appearanceCode, this);
        }

        return appearance;
    }

    public override object Contextualise(string key)
    {
        if (key[0] == '[')
        {
            return Locale.GetGendered(key, gender);
        }
        switch (key)
        {
            case "Injured":
                {
                    return injured;
                }
            case "ID":
                {
                    return id;
                }
            case "ValidChar":
                {
                    return (id > 0) ? 1 : 0;
                }
            case "Appearance":
                {
                    return Appearance();
                }
            case "Expression":
                {
                    return HappinessToExpression();
                }
            case "EmotionString":
                {
                    return ((id == 0) ? "-" : HappinessToEmotion());
                }
            case "ForceFirstName":
                {
                    return firstName;
                }
            case "FirstName":
                {
                    return firstName == "The" ? lastName : firstName;
                }
            case "LastName":
                {
                    return lastName;
                }
            case "FullName":
                {
                    return Locale.FullName(firstName, lastName);
                }
            case "BoldName":
                {
                    return Locale.FullName(firstName, "<b>" + lastName + "</b>");
                }
            case "Gender":
                {
                    return gender;
                }
            case "GenderString":
                {
                    return Locale.Gender(gender);
                }
            case "Happiness":
                {
                    return happiness;
                }
            case "DisplayedHappiness":
                {
                    return displayedHappiness;
                }
            case "Role":
                {
                    return Locale.Get(roleString);
                }
            case "SkinMaterial":
                {
                    return skinMaterial;
                }

        }
        return "UNDEFINED";
    }
    public override void ContextSet(string query, object value)
    {
        switch (query)
        {
            case "ID":
                {
                    id = value.ToInt();
                    break;
                }
            case "Gender":
                {
                    gender = value.ToString();
                    break;
                }
            case "Happiness":
                {
                    happiness = ClampHappiness(value.ToFloat());
                    break;
                }
            case "SkinMaterial":
                {
                    skinMaterial = value as Material;
                    break;
                }
            case "DisplayedHappiness":
                {
                    displayedHappiness = ClampHappiness(value.ToFloat());
                    break;
                }
            default:
                {
                    break;
                }
        }
    }

    public override void SaveCareerData()
    {
       CareerData.SaveObjects(fullNameHidden + "Base", happiness
            );
    }
    public override void LoadCareerData()
    {
        happiness = 0.0f;


        CareerData.LoadObjects(fullNameHidden + "Base", ref happiness
            );
        displayedHappiness = happiness;
    }

    public override string UID()
    {
        return fullNameHidden;
    }
}
