using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Builds character heads from appearance codes: the gender, then part,index pairs, e.g.
/// "M,Skin,3,HCOL,2,Head,0,Hair,1,Facial,0,AccA,0,AccB,0,Helmet,2". In each gender's base head
/// every part is a child group whose children are its options, each named by its description
/// key. A head is an active copy keeping one option per group, parked under an inactive holder
/// here (this object survives reboots, so built heads stay valid), so copies of it are live.
/// Option indices wrap within their group; skin is 1-based into the attire table's skins, HCOL
/// 0-based into its hair materials.
/// </summary>
public class PlayerHeadGenerator : MonoBehaviour
{
	public static PlayerHeadGenerator Inst;

	public GameObject maleHead;
	public GameObject femaleHead;

	public List<Mesh> playerHelmetLiveries;

	Transform store;

	void Awake()
	{
		Inst = this;
		store = new GameObject("Heads").transform;
		store.SetParent(transform, false);
		store.gameObject.SetActive(false);
	}

	/// <summary>
	/// The skin goes on the Head part and the hair colour on Hair and Facial. A DriverFeed on the
	/// head is pointed at the character. Parts the base head lacks are ignored.
	/// </summary>
	public GameObject Generate(string appearanceCode, BaseCharacter character)
	{
		string[] fields = appearanceCode.Split(',');
		GameObject head = Instantiate(BaseHead(fields[0]), store);
		head.SetActive(true);
		head.name = appearanceCode;

		Material skin = null;
		Material hair = null;
		for (int i = 1; i + 1 < fields.Length; i += 2)
		{
			int index = int.Parse(fields[i + 1]);
			switch (fields[i])
			{
				case "Skin":
					skin = PlayerAttireTable.inst.skin[Wrap(index - 1, PlayerAttireTable.inst.skin.Count)];
					break;
				case "HCOL":
					hair = PlayerAttireTable.inst.hairMat[Wrap(index, PlayerAttireTable.inst.hairMat.Count)];
					break;
				default:
					Transform group = head.transform.Find(fields[i]);
					if (group != null)
					{
						for (int o = 0; o < group.childCount; o++)
						{
							group.GetChild(o).gameObject.SetActive(o == Wrap(index, group.childCount));
						}
					}
					break;
			}
		}
		Paint(head, "Head", skin);
		Paint(head, "Hair", hair);
		Paint(head, "Facial", hair);

		DriverFeed feed = head.GetComponent<DriverFeed>();
		if (feed)
		{
			feed.driver = character;
		}
		return head;
	}

	/// <summary>
	/// The description key of option index of a part for a gender.
	/// </summary>
	public string GetDescription(string gender, string part, int index)
	{
		Transform group = BaseHead(gender).transform.Find(part);
		return group.GetChild(Wrap(index, group.childCount)).name;
	}

	GameObject BaseHead(string gender)
	{
		return gender == "F" ? femaleHead : maleHead;
	}

	static void Paint(GameObject head, string part, Material material)
	{
		Transform group = head.transform.Find(part);
		if (material == null || group == null)
		{
			return;
		}
		foreach (Renderer r in group.GetComponentsInChildren<Renderer>(true))
		{
			r.sharedMaterial = material;
		}
	}

	static int Wrap(int index, int count)
	{
		return (index % count + count) % count;
	}
}
