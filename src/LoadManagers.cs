/*
 * Copies its loadOnStart flag into the page manager and navigation manager whenever it is enabled,
 * so both follow one setting.
 */
using UnityEngine;
using CelebrityFramework.BaseClasses;
using CelebrityFramework.Navigation;


public class LoadManagers : Singleton<LoadManagers> {
	
	[SerializeField] 
	private PageManager pageManager;	
	
	[SerializeField] 
	private NavigationManager navManager;	
	
	public bool loadOnStart;
	
	private void OnEnable() {
		pageManager.loadOnStart = loadOnStart;
		navManager.loadOnStart = loadOnStart;
	}
	
}
