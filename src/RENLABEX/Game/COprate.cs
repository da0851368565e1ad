/*
 * Pairs an operation code with its string parameters as a plain data holder.
 */
namespace RENLABEX.Game
{
  using UnityEngine;
  public class COprate
  {
    public E_Oprate oprate { get; set; }
    public string[] arrParas { get; set; }
  }
}
