/*
 * Empty class with only a public parameterless constructor.
 */
using UnityEngine;

public class KGuiProperty
{
    public KGuiProperty()
    {

    }
}
