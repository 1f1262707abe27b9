/*
 * Declares a class deriving from Java.Lang.Object with no members of its own.
 */
using Android.Graphics.Drawables;
using Android.Views.Animations;
using MelvoBex.Activities;
using MelvoBex.Models;
using System;

namespace MelvoBex.Adapters
{
    class NavigationExpandableListAdapterViewHolder : Java.Lang.Object
    {
    }
}
