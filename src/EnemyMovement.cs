/*
 * Empty MonoBehaviour; it defines no fields, methods or behaviour.
 */
using UnityEngine;

public class EnemyMovement : MonoBehaviour {

}
