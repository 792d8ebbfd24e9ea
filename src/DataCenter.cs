/*
 * Empty class: it declares only a parameterless constructor and holds no state.
 */
using UnityEngine;

public class DataCenter
{
    public DataCenter()
    {
    }
}
