/*
 * Empty component: it adds no behaviour, only a type that other scripts can hold.
 */
using UnityEngine;

public class Hero_UI : MonoBehaviour
{
}
