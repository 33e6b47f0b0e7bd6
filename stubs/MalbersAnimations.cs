// Stand-in for the MalbersAnimations asset-store package: the animal and the horse rider.
using UnityEngine;

namespace MalbersAnimations
{
    public class Animal : MonoBehaviour
    {
        public AnimalTypeEnum animalType;
    }

    namespace HAP
    {
        public class Rider3rdPerson : MonoBehaviour
        {
            public bool Mounted;
        }
    }
}
