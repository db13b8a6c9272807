/*
 * Shared scale targets that FieldElement's twist steps pass through: normal size and three
 * intermediate sizes.
 */
using UnityEngine;

public static class FieldElementSize
{
    public static Vector3 normalSize = Vector3.one;
    public static Vector3 twistStep2 = new Vector3(1.2f, 0.6f, 1f);
    public static Vector3 twistStep3 = new Vector3(0.8f, 1.2f, 1f);
    public static Vector3 twistStep4 = new Vector3(1f, 0.9f, 1f);
}
