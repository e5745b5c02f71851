/*
 * Counts a game over by incrementing GameOver on the shared cross model; this command does nothing
 * else.
 */
using torverix.cross.config;
using torverix.cross.models;
using torverix.game.controllers;
using torverix.game.models;
using strange.extensions.command.api;
using strange.extensions.command.impl;
using UnityEngine;

namespace torverix.game.controllers
{
    class GameOverCommand : Command
    {
        [Inject]
        public ICrossModel crossModel { get; set; }
        public override void Execute()
        {
            crossModel.GameOver++;
        }
    }
}
