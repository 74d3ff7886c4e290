/*
 * Builds one hero object per hero type. CreateHero rejects a type that is already in HeroManager's
 * list, constructs the concrete hero class for that type, and calls Init on it before returning
 * it.
 */
using System;
using System.Collections;
using UnityEngine;

using Data = AutoGenerate.Data;
using Type = AutoGenerate.Type;

class HeroFactory
{
    public HeroFactory()
    {
    }

    public static HeroBase CreateHero(Role role, int type, Vector3 pos)
    {
        // Each listed hero's HeroName is compared with the requested type. A match logs a warning
        // and returns null; it does not throw.
        ArrayList list = HeroManager.getHeroList();
        foreach (var item in list)
        {
            if (type == (int)(item as HeroBase).HeroName)
            {
                DebugLog.LogWarning(("CreateHero " + type + " failed, due to there is already a same type hero"));
                return null;
            }
        }

        HeroBase heroBase = null;
        switch ((Type.HeroName)type)
        {
            case Type.HeroName.Swordman:
                heroBase = new HeroSwordman(role, pos);
                break;
            case Type.HeroName.Ninja:
                heroBase = new HeroNinjia(role, pos);

                break;
            case Type.HeroName.Mage:
                heroBase = new HeroMage(role, pos);

                break;
            case Type.HeroName.Priest:
                heroBase = new HeroPriest(role, pos);

                break;
            case Type.HeroName.Hunter:
                heroBase = new HeroHunter(role, pos);

                break;
            case Type.HeroName.Wizzard:
                heroBase = new HeroWizzard(role, pos);
                break;
            // An integer outside the six cases throws here, so Init only ever runs on a hero that
            // was actually constructed.
            default:
                throw new ArgumentOutOfRangeException("type");
        }
        heroBase.Init(type);
        return heroBase;
    }
}
