/*
 * Static values shared across forms: the title and version strings the about box shows, and
 * numbers the main form sets.
 */
using System;

namespace MC_editor
{
    /// <summary>
    /// Program-wide settings shared by the forms.
    /// </summary>
    public static class GlobalClass
    {
        /// <summary>
        /// The model marker: tests expect 77 after btnMC5 and 10 after btnMC10.
        /// </summary>
        public static int Checksum;
        public static int LengtePresets;
        public static String Titel = "Veltenix MC-5jr Editor ";
        public static String MIDIEditorVersion = "v 1.12";
        public static String LatestMIDIEditorVersion = MIDIEditorVersion;
        public static String AFX2EditorVersion = MIDIEditorVersion;
        public static String FirmwareVersion = "";
        public static String Hardware = "";
    }
}
