namespace Pelvilor.Common.Scene
{
    /// <summary>
    /// The output a scene is built for: the screen (Default), a DXF export or a print.
    /// </summary>
    public enum ViewState
    {
        Default,
        DXF,
        Print
    }
}
