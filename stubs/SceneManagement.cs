// Stand-in for the engine's UnityEngine.SceneManagement: PlayedPanelScript imports it and calls nothing in it.
namespace UnityEngine.SceneManagement { }
