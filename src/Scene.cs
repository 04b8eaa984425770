/*
 * A MonoBehaviour that publishes the most recently awakened instance through a static field and
 * logs its lifecycle.
 */
using System;
using UnityEngine;

public class Scene : MonoBehaviour
{
    public static Scene instance;

	public Canvas GuideCanvas;

	public bool isRun = false;

    public String name = "Scene";



    private void Awake()
    {
        instance = this;
        Util.Log("Awake");
    }

    private void OnDestroy()
    {
        Util.Log("destroy");
    }

}
