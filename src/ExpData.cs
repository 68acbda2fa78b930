/*
 * Holds two experience values, expFrom and expNext, both as strings.
 */
using UnityEngine;

public class ExpData
{
    public string expFrom;
    public string expNext;
}
