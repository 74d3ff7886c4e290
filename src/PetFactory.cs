using UnityEngine;
using AutoGenerate.Type;

/// <summary>
/// Makes a hero's pet; it starts hidden until the summon places it.
/// </summary>
public class PetFactory
{
    public static PetBase CreatePet(HeroBase owner, PetName petName, int level, Role role, Vector3 pos, int row, int col)
    {
        PetBase pet = new PetBase(owner, petName, level, role, pos, row, col);
        pet.Init((int)petName);
        return pet;
    }
}
