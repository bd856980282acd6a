/*
 * Carries a project's file and descriptive header fields as plain strings for a report; each
 * starts null, unlike the empty defaults of RPTHeader.
 */
using System;
using System.Collections.Generic;

namespace Galmevo.SPReporting.Classes
{
    /// <summary>The header of a project: its file, author and mine.</summary>
    public class RPTProjectHeader
    {
        public string Title { get; set; }
        public string Author { get; set; }
        public string Description { get; set; }
        public string Filename { get; set; }
        public string FileVersion { get; set; }
        public string MineName { get; set; }
        public string Location { get; set; }
        public string Comment { get; set; }
    }
}
