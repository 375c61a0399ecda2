/*
 * Declares a delegate type for void handlers that receive one GameObject argument.
 */
using UnityEngine;
    public delegate void Touch_Stage_Del(GameObject touchedGameObj);
