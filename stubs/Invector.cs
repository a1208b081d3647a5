// Stand-in for the Invector third person controller: the player's health and ground state, which the
// host sets, and the melee input behaviour that the game turns on and off.
using UnityEngine;

namespace Invector.CharacterController
{
	public class vThirdPersonController : MonoBehaviour
	{
		public float currentHealth = 100;
		public bool isGrounded = true;
		public bool isDead => currentHealth <= 0;
	}

	public class vMeleeCombatInput : MonoBehaviour { }
}
