/*
 * Loads every item row from ExtDataParser.GetItem into Prop objects once, when the singleton is
 * built. It then groups item ids in a Hashtable under each game type they list. Lookups scan the
 * list in order: by id, by the two-digit id prefix ("20" for common, "10" for special), by
 * PropType (whose integer value is the id) and by price. Slot positions for a game type come from
 * the ordered prop id list SortDAO keeps, and purchase error texts are built through the
 * localization tables.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PropDAO : SingletonTemplate<PropDAO> {

    /// <summary>
    /// Categories that GetProps accepts; value gets an empty list.
    /// </summary>
    public enum propFlag
    {
        common,
        special,
        value,
    }

    /// <summary>
    /// Every loaded item in table order, filled by transEntity.
    /// </summary>
    private List<Prop> props;
    /// <summary>
    /// Maps a game type number to the List&lt;string&gt; of ids of the items that list that type in
    /// i_goodstype.
    /// </summary>
    private Hashtable kindClass;

    public PropDAO()
    {
        // The order matters: identifyClass reads the props list that transEntity builds.
        transEntity();

        identifyClass();
    }

    
    public void transEntity()
    {
        props = new List<Prop>();
        List<List<string>> lists = ExtDataParser.GetItem();
        CsvHelp csv = new CsvHelp(lists);

        if (csv == null || csv.GetCount() == 0)
        {
            Debug.LogError("Item is null");
            return;
        }

        int count = csv.GetCount();
        for (int i = 0; i < count; i++)
        {
            List<string> row = lists[i];
            // Rows whose first cell is null or empty are skipped, such as blank lines in the
            // table.
            if (row == null || row.Count == 0 || row[0] == null || row[0] == string.Empty)
            {
                continue;
            }
            string id = csv.GetOneLiseValueForKey(i, "i_itemID").Trim();
            string iconId = csv.GetOneLiseValueForKey(i, "s_picID").Trim();
            string name = csv.GetOneLiseValueForKey(i, "s_name").Trim();
            // Game types are split on ';', so one item can fit several game types.
            int[] typeAdapt = StringHelper.transStringToArray(csv.GetOneLiseValueForKey(i, "i_goodstype"), ';');
            string description = csv.GetOneLiseValueForKey(i, "s_tips").Trim();
            string typeUse = csv.GetOneLiseValueForKey(i, "i_effect").Trim();
            // The number columns go through int.Parse, so a blank or non-numeric price or time
            // throws and stops the load.
            int coinPrice = int.Parse(csv.GetOneLiseValueForKey(i, "i_gold").Trim());
            int diaPrice = int.Parse(csv.GetOneLiseValueForKey(i, "i_diamond").Trim());
            int usetime = int.Parse(csv.GetOneLiseValueForKey(i, "i_time").Trim());

            Prop prop = new Prop(id, iconId, name, typeAdapt, description, typeUse, coinPrice, diaPrice);
            // useTime is not a constructor parameter, so it is set here.
            prop.useTime = usetime;

            props.Add(prop);
        }
    }

    /// <summary>
    /// get Common props
    /// </summary>
    /// <returns></returns>
    public List<Prop> GetCommonProps()
    {
        List<Prop> commonProps = new List<Prop>();

        for (int i = 0; i < props.Count; i++)
        {
            string id = props[i].id;
            // The category comes from the id's first two characters: for example, "2005" is common
            // and "1003" is special. An id shorter than two characters throws from Substring.
            string head = id.Substring(0, 2);
            if ("20".Equals(head))
            {
                commonProps.Add(props[i]);
            }
        }

        return commonProps;
    }
    /// <summary>
    /// get special props
    /// </summary>
    /// <returns></returns>
    public List<Prop> GetSpecialProps()
    {
        List<Prop> specialProps = new List<Prop>();

        for (int i = 0; i < props.Count; i++)
        {
            string id = props[i].id;
            string head = id.Substring(0, 2);
            if ("10".Equals(head))
            {
                specialProps.Add(props[i]);
            }
        }

        return specialProps;
    }


    /// <summary>
    /// 道具分类 公共、特殊、金币钻石类
    /// </summary>
    /// <param name="type"></param>
    /// <returns></returns>
    public List<Prop> GetProps(propFlag type)
    {
        List<Prop> prop = new List<Prop>();

        switch (type)
        {
            case propFlag.common:
                prop = GetCommonProps();
                break;
            case propFlag.special:
                prop = GetSpecialProps();
                break;
            // value falls through to the break and returns the empty list created above.
            case propFlag.value:
                break;
            default:
                break;
        }
        return prop;
    }

    public Prop getOneProp(string id)
    {
        // Returns null for a null or empty id, an empty table or no match; it logs an error only
        // in the first two cases.
        if (id == null || id == string.Empty)
        {
            Debug.LogError("id is null");
            return null;
        }
        if (props == null || props.Count == 0)
        {
            Debug.LogError("prop is null");
            return null;
        }
        for (int i = 0; i < props.Count; i++)
        {
            Prop prop = props[i];
            if (id.Equals(prop.id))
            {
                return prop;
            }
        }
        return null;
    }

    /// <summary>
    /// 道具分类
    /// </summary>
    private void identifyClass()
    {
        if (props == null || props.Count == 0)
        {
            Debug.LogError("prop is null");
            return;
        }
        kindClass = new Hashtable();

        for (int i = 0; i < props.Count; i++)
        {
            int[] typeAdapt = props[i].typeAdapt;
            string id = props[i].id;
            // Each id is appended once for every game type the item lists, so an item listing
            // types 1 and 3 appears in both lists, in table order.
            for (int j = 0; j < typeAdapt.Length; j++)
            {
                if (kindClass.ContainsKey(typeAdapt[j]))
                {
                    List<string> value = (List<string>)kindClass[typeAdapt[j]];
                    value.Add(id);
                    kindClass[typeAdapt[j]] = value;
                }
                else
                {
                    List<string> value = new List<string>();
                    value.Add(id);
                    kindClass.Add(typeAdapt[j], value);
                }
            }
        }
    }

    /// <summary>
    /// Returns null, not an empty list, when no types were loaded or none matches key.
    /// </summary>
    private List<string> GetKindByKey(int key)
    {
        if (kindClass == null || kindClass.Count == 0)
        {
            Debug.Log("kind of class is null");
            return null;
        }
        if (!kindClass.ContainsKey(key))
        {
            Debug.Log("key is not found:" + key);
            return null;
        }
        return (List<string>)kindClass[key];
    }

    public List<string> GetKindByGKType(StageData.GameType type)
    {
        // The GameType enum's integer value is the key in the table.
        return GetKindByKey((int)type);
    }

    public List<Prop> GetAllProps()
    {
        return props;
    }

    public PropManager.PropType GetPropTypeById(string propId)
    {
        // int.Parse is outside the try, so a non-numeric id throws to the caller.
        int id = int.Parse(propId);
        PropManager.PropType type = PropManager.PropType.none;
        try
        {
            type = (PropManager.PropType)(id);
        }
        catch (System.Exception e)
        {
            Util.LogError(e.ToString());
        }

        return type;
    }

    public string GetPropIdByType(PropManager.PropType type)
    {
        // The reverse of GetPropTypeById: a type whose value is 2005 gives "2005".
        return ((int)type).ToString();
    }

    public int GetIndexByPropId(string propId, int gameType)
    {
        // A game type with no Sort entry leaves sort null, and the next line throws.
        Sort sort = SingletonTemplate<SortDAO>.Instance.GetOneSort(gameType);
        List<string> sortProp = sort.GetSortProp();
        // The result is the prop's position in the game type's ordered list (0 to 2 for the rows
        // SortDAO builds), or -1 if the prop is not in it.
        for (int i = 0; i < sortProp.Count; i++)
        {
            if (propId.Equals(sortProp[i]))
            {
                return i;
            }
        }
        return -1;
    }

    public int GetIndexByPropType(PropManager.PropType type, int gameType)
    {
        string propId = GetPropIdByType(type);
        int index = GetIndexByPropId(propId, gameType);
        if (index == -1)
        {
            Util.LogError("PropType not found...");
        }
        return index;
    }

    public int GetCoinPriceById(string propId)
    {
        // Scans in order; -1 marks an unknown id, and callers must tell it apart from a real
        // price.
        for (int i = 0; i < props.Count; i++)
        {
            if (propId.Equals(props[i].id))
            {
                return props[i].coinPrice;
            }
        }
        return -1;
    }
    public int GetDiamonPriceById(string propId)
    {
        for (int i = 0; i < props.Count; i++)
        {
            if (propId.Equals(props[i].id))
            {
                return props[i].diamPrice;
            }
        }
        return -1;
    }
    public int GetDiamonPriceByType(PropManager.PropType type)
    {
        string propId = GetPropIdByType(type);
        return GetDiamonPriceById(propId);
    }

    public string GetPropNameByType(PropManager.PropType type)
    {
        string id = GetPropIdByType(type);
        Prop prop = getOneProp(id);
        string name = string.Empty;
        if (prop != null)
        {
            name = prop.name;
        }
        return name;
    }

    public string GetPropNameById(string propId)
    {
        Prop prop = getOneProp(propId);
        string name = string.Empty;
        if (prop != null)
        {
            name = prop.name;
        }
        return name;
    }

    public string GetErrorTxtByPropType(PropManager.PropType type)
    {
        // Formats the translated "propBuyFailDes" text with two arguments: the translated prop
        // name and the number 99. An unknown type gives an empty name.
        return string.Format(MyLocalization.ins.Translate(AttributeTabel.GetString("propBuyFailDes")), MyLocalization.ins.Translate(GetPropNameByType(type)), 99);
    }
    public string GetErrorTxtByPropId(string propId)
    {
        return string.Format(MyLocalization.ins.Translate(AttributeTabel.GetString("propBuyFailDes")), MyLocalization.ins.Translate(GetPropNameById(propId)), 99);
    }

    /// <summary>
    /// Diamond prices in table order, one per item, or null when nothing was loaded.
    /// </summary>
    public List<int> GetAllPrice()
    {
        if (props == null || props.Count == 0)
        {
            return null;
        }
        List<int> prices = new List<int>();

        for (int i = 0; i < props.Count; i++)
        {
            Prop prop = props[i];
            prices.Add(prop.diamPrice);
        }
        return prices;
    }
}
