namespace Example
{
    // A level's scene: the maps the levels name (Config/GuanKa).
    public static class SceneRace
    {
        public static void Build(string map)
        {
        }
    }
}
