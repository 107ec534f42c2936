// The scene as the editor saved it, built in code: each area in its own file.
static class Scene
{
	public static void Build()
	{
		SceneComic.Build();
		SceneFights.Build();
		SceneAdventures.Build();
		SceneMenu.Build();
		SceneComic.Link();
		SceneFights.Link();
		SceneAdventures.Link();
		SceneMenu.Link();
	}
}
