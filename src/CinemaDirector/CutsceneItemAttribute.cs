// Stands in for the Cinema Director library: the attribute naming a timeline item.
using System;

namespace CinemaDirector
{
    /// <summary>
    /// Names a timeline item: its category, its label and its genre.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false)]
    public class CutsceneItemAttribute : Attribute
    {
        public readonly string Category;
        public readonly string Label;
        public readonly CutsceneItemGenre Genre;

        public CutsceneItemAttribute(string category, string label, CutsceneItemGenre genre)
        {
            this.Category = category;
            this.Label = label;
            this.Genre = genre;
        }
    }
}
