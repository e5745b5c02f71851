/*
 * Holds menu configuration constants, here the maximum length of a player name, which is 8.
 */
using strange.extensions.context.impl;
using strange.extensions.context.api;
using strange.extensions.command.api;
using strange.extensions.command.impl;
using torverix.menu.controllers;
using torverix.cross.views;
using torverix.cross.controllers;
using torverix.cross.models;
using torverix.common;
using torverix.menu.views;

namespace torverix.menu.config
{
    public class MenuConfig
    {
        public static readonly int MAX_NAME_LENGTH = 8;
    }
}
