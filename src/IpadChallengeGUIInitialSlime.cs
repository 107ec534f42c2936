/*
 * Subclass of IpadChallengeGUI that adds no members of its own.
 */
using UnityEngine;

class IpadChallengeGUIInitialSlime : IpadChallengeGUI {
}
