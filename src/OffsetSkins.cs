/*
 * Declares a singleton component with no members of its own beyond those of MonoSingleton.
 */
using UnityEngine;

public class OffsetSkins : MonoSingleton<OffsetSkins> 
{

}
