/*
 * Describes one item loaded from the item table: its id, icon, name, the game types it fits,
 * description, effect, coin and diamond prices, use hint and use time. Both constructors end in
 * init, which parses the numeric id and casts it to a PropManager.PropType, so the id string also
 * serves as the enum value.
 */
using UnityEngine;
using System;

public class Prop {

    public Prop()
    {
    }
    public Prop(string id, string iconId, string name, int[] typeAdapt,
        string description, string typeUse, int coinPrice, int diamPrice, string useHint)
    {
        this.id = id;
        this.iconId = iconId;
        this.name = name;
        this.typeAdapt = typeAdapt;
        this.description = description;
        this.typeUse = typeUse;
        this.coinPrice = coinPrice;
        this.diamPrice = diamPrice;
        this.useHint = useHint;

        init();
    }
    /// <summary>
    /// Same as the first constructor but leaves useHint null.
    /// </summary>
    public Prop(string id, string iconId, string name, int[] typeAdapt,
        string description, string typeUse, int coinPrice, int diamPrice)
    {
        this.id = id;
        this.iconId = iconId;
        this.name = name;
        this.typeAdapt = typeAdapt;
        this.description = description;
        this.typeUse = typeUse;
        this.coinPrice = coinPrice;
        this.diamPrice = diamPrice;

        init();
    }

    public string id { get; set; }
    public string iconId { get; set; }
    public string name { get; set; }
    public int[] typeAdapt { get; set; }
    public string description { get; set; }
    public string typeUse { get; set; }
    public int coinPrice { get; set; }
    public int diamPrice { get; set; }
    public string useHint { get; set; }
    /// <summary>
    /// Neither constructor sets this; PropDAO assigns it after construction.
    /// </summary>
    public int useTime { get; set; }

    private PropManager.PropType propType;
    public PropManager.PropType PropType
    {
        get
        {
            return propType;
        }

        set
        {
            propType = value;
        }
    }

    private void init()
    {
        // int.Parse is outside the try, so an id that isn't a number throws from the constructor
        // rather than falling back to none.
        int type = int.Parse(id);
        try
        {
            propType = (PropManager.PropType)(type);
        }
        catch (Exception)
        {
            propType = PropManager.PropType.none;
        }


    }
}
