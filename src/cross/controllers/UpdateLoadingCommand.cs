/*
 * Passes the status text and progress from UpdateLoadingViewSignal to the bound LoadingView.
 * Exceptions are swallowed, so updates sent before SetLoadingCommand binds the view are dropped.
 */
using UnityEngine;

using torverix.cross.models;
using torverix.cross.views;
using torverix.cross.config;
using torverix.common;
using strange.extensions.command.impl;
using strange.extensions.context.api;

using System;

namespace torverix.cross.controllers
{
	class UpdateLoadingCommand : Command{
		[Inject]
		public string status{get;set;}
		[Inject]
		public float progress{get;set;}
		public override void Execute(){
            try
            {
                LoadingView lv = (LoadingView)injectionBinder.GetInstance(typeof(LoadingView), config.LoadingDatas.LOADING_SCENE);
                lv.SetStatus(status, progress);
            }
            catch(Exception)
            {
            }
		}
	}
}
