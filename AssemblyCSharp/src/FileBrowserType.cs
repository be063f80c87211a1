/*
 * Two-value choice between browsing for files or for directories.
 */
using UnityEngine;
using System.IO;

public enum FileBrowserType
{
    File,
    Directory
}
