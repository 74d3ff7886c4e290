/*
 * Keeps one list of heroes behind a lazily created single instance. HeroFactory reads it to reject
 * duplicate hero types, and GetHeroByName searches it by hero name.
 */
using System;
using System.Collections;

using Data = AutoGenerate.Data;
using Type = AutoGenerate.Type;

class HeroManager
{
    static HeroManager instance;
    /// <summary>
    /// An untyped list whose items are read back as HeroBase. getHeroList hands out this same list,
    /// not a copy.
    /// </summary>
    readonly ArrayList heroList = new ArrayList();
    public HeroManager()
    {

    }

    public static HeroManager getInstance()
    {
        if (instance == null)
        {
            instance = new HeroManager();
        }
        return instance;
    }

    /// <summary>
    /// registe update manager
    /// </summary>
    /// <param name="hero"></param>
    public static void registInupdateManager(HeroBase hero)
    {
        getInstance().heroList.Add(hero);
    }

    public static ArrayList getHeroList()
    {
        return getInstance().heroList;
    }

    public static HeroBase GetHeroByName(Type.HeroName heroName)
    {
        foreach (HeroBase item in getInstance().heroList)
        {
            if (item.HeroName == heroName)
            {
                return item;
            }
        }
        return null;
    }
    public static void Clear()
    {
        getInstance().heroList.Clear();
    }
}
