/*
 * An empty attribute type that carries no data and declares no usage restrictions.
 */
using System;

namespace SmartHome.Droid.Dialogs
{
    internal class DialogFragmentAttribute : Attribute
    {
    }
}
