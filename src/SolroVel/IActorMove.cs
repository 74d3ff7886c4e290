using UnityEngine;

namespace SolroVel
{
    /// <summary>
    /// An actor that the player may drag across the map.
    /// </summary>
    public interface IActorMove
    {
        bool CanMove();

        void OnMove(Vector3 trans);
    }
}
