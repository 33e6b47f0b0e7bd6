/// <summary>
/// Animal kinds, and the attack, damaged and death sound events.
/// </summary>
public enum AnimalTypeEnum
{
    Wolf, Bear, Tiger
}

public enum ANIMAL_SOUND_TYPE
{
    Attack, Damaged, Death
}
