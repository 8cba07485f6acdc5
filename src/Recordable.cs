/*
 * Gives a GameObject the id that recorded help steps refer to.
 */
using UnityEngine;

public class Recordable : MonoBehaviour
{
    public int id;
}
