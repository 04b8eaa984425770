/*
 * Offers a static ShowAd call and a public constructor; calling ShowAd runs no code.
 */
using UnityEngine;

public class AdTools{

    public AdTools() { }


    public static void ShowAd() {
    }
}
