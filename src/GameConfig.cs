/*
 * Declares an empty class with no members or behaviour.
 */
using UnityEngine;
using LiteCommon;
using RENLABEX.Data;

public class GameConfig
{
}
