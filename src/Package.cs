/*
 * Holds one purchasable pack's data: name, type, gift code, and diamond, return and physical
 * counts, all set by the constructor, plus a price and a Hashtable of props that can be set
 * afterward. Except for name, the constructor values are private and can only be read through the
 * Get methods.
 */
using System.Collections;

public class Package
{

    /// <summary>
    /// Public with a setter, so unlike the other constructor values it can change after
    /// construction.
    /// </summary>
    public string name { get; set; }
    private int price;

    private int type { get; set; }
    private string giftbagcode { get; set; }



    private int diamondCount { get; set; }

    private int returnCount { get; set; }

    private int physicalCount { get; set; }
    private Hashtable props;

    /// <summary>
    /// Leaves the type and every count at zero, and the name, code and props null.
    /// </summary>
    public Package()
    {
    }
    public Package(string name, int type, string giftbagcode, int diamondCount,
        int returnCount, int physicalCount)
    {
        this.name = name;
        this.type = type;
        this.giftbagcode = giftbagcode;

        this.diamondCount = diamondCount;

        this.returnCount = returnCount;

        this.physicalCount = physicalCount;
    }

    public int Price
    {
        get
        {
            return price;
        }

        set
        {
            price = value;
        }
    }

    public Hashtable Props
    {
        get
        {
            return props;
        }

        set
        {
            props = value;
        }
    }

    public int GetPackType()
    {
        return type;
    }

    public string GetName()
    {
        return name;
    }

    public int GetDiamondCount()
    {
        return diamondCount;
    }

    public int GetPhysicalCount()
    {
        return physicalCount;
    }

    public int GetReturnCount()
    {
        return returnCount;
    }



}
