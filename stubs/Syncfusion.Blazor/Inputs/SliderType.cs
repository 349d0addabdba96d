// Stand-in for the Syncfusion Blazor library (not served here): written from this project's callers.
namespace Syncfusion.Blazor.Inputs
{
    /// <summary>One handle (Default), one handle with the track filled to it (MinRange), or two handles (Range).</summary>
    public enum SliderType { Default, MinRange, Range }
}
