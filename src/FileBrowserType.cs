/*
 * Defines a two-value enum, File or Directory, with no other logic.
 */
using UnityEngine;
using System.IO;

public enum FileBrowserType { File, Directory }
