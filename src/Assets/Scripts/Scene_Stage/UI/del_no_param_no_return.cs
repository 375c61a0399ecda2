/*
 * Declares a no-argument, void delegate type; it matches StoreTouch's signature but isn't
 * assignable to it.
 */
using UnityEngine;
    public delegate void del_no_param_no_return();
