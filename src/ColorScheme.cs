/*
 * Holds a named set of four colours for background, dots and lines, clue text and selection.
 * ToString returns the name, which a ComboBox displays and the dialog matches a stored scheme name
 * against.
 */
using System.Drawing;

namespace SlitherLink
{
    public class ColorScheme
    {
        public Color backColor;
        public Color dotLineColor;
        public Color textColor;
        public Color selectedColor;
        public string name;

        public ColorScheme(Color back, Color dotLine, Color text, Color selected, string name)
        {
            backColor = back;
            dotLineColor = dotLine;
            textColor = text;
            selectedColor = selected;
            this.name = name;
        }

        public override string ToString()
        {
            return name;
        }
    }
}
