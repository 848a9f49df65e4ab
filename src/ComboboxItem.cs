using System;

namespace MC_editor
{
    /// <summary>
    /// One entry of a drop-down list: the Text shown and the Value stored.
    /// </summary>
    public class ComboboxItem
    {
        public String Text { get; set; }
        public object Value { get; set; }

        public override String ToString()
        {
            return Text;
        }
    }
}
