/*
 * Declares a delegate type for handlers that take no arguments and return nothing.
 */
using UnityEngine;
    public delegate void StoreTouch();
