// The player's part: a script named in a scene or prefab file, found in the game's assembly.
using System;

namespace Player
{
    public static class Scripts
    {
        public static readonly System.Reflection.Assembly Game = System.Reflection.Assembly.Load("Assembly-CSharp");

        public static Type Find(string name)
        {
            Type type = Game.GetType(name);
            if (type == null)
            {
                throw new InvalidOperationException("no script " + name + " in " + Game.GetName().Name);
            }
            return type;
        }
    }
}
