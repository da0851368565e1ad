/*
 * Carries a success flag and an untyped result object together as one value.
 */
using System;

public class AStartResult
{
    public bool Success;
    public System.Object Result;
}
