/*
 * Loads sprites from Resources under Icon/ by name and caches them in spritePool, keyed by the
 * name without the prefix, so each icon is loaded once.
 */
using System.Collections.Generic;
using UnityEngine;

public class ResManger : MonoBehaviour {
    //用來存放加载过的图片储存器
    Dictionary<string, Sprite> spritePool = new Dictionary<string, Sprite>();

    public static ResManger instance;
    // Use this for initialization
    void Start()
    {
        // Assigned in Start, not Awake, so instance is null until this component's Start has run.
        instance = this;
    }

    /// <summary>
    /// 加载图片（先Resource加载）
    /// </summary>
    /// <param name="name">  </param>
    /// <returns></returns>
    public Sprite LoadSprite(string name)
    {
        //路径名由收到的name拼凑起来
        string path = "Icon/" + name;
        //判断该图片是否在储存器中
        if (spritePool.ContainsKey(name))
        {
            //有直接返回
            return spritePool[name];
        }
        else
        {
            //反之就resource加载，并存入储存器中
            Sprite newSprite = Resources.Load(path, typeof(Sprite)) as Sprite;
            if (newSprite != null)
            {
                spritePool.Add(name, newSprite);
                return newSprite;
            }
            else
            {
                // Failed loads are not cached, so each later call retries the load and logs again.
                Debug.Log("can't load sprite, sprite name : " + name);
                return null;
            }
        }
    }
}
