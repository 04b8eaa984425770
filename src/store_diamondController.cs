/*
 * Fills the diamond store rows. It caches the children of content, then writes each row's
 * localized size text from row i of Tag.diamondBuy.
 */
using UnityEngine;
using UnityEngine.UI;

public class store_diamondController : MonoBehaviour
{
    public Transform content;

    private Transform[] items;

    void Start()
    {
        InitInterface();

        InitPanel();
    }

    // Update is called once per frame
    void Update()
    {

    }

    private void InitInterface()
    {
        if (content == null)
        {
            // With no content, items stays null.
            return;
        }

        // Rows are cached in sibling order, which decides which diamondBuy row each one shows.
        items = new Transform[content.childCount];
        for (int i = 0; i < content.childCount; i++)
        {
            items[i] = content.GetChild(i);
        }

    }


    private void InitPanel()
    {
        for (int i = 0; i < content.childCount; i++)
        {
            Transform item = items[i];
            Text sizeTxt = item.FindChild("buySize").GetComponent<Text>();
            // The two values in row i are passed as the first and second format arguments.
            string str = string.Format(MyLocalization.ins.Translate(AttributeTabel.GetString("buySize")), Tag.diamondBuy[i, 0], Tag.diamondBuy[i, 1]);
            sizeTxt.text = str;
        }
    }
}
