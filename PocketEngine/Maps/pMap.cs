using System.Collections.Generic;
using PocketEngine.Lights;
using PocketEngine.Physics;

namespace PocketEngine.Maps
{
    /// <summary>
    /// A grid of tiles in layers. Tile (x, y) covers x * TileSize to (x + 1) * TileSize across, and
    /// a tile on layer n stands at Z = n * LayerHeight.
    /// </summary>
    public class pMap
    {
        public pTile[, ,] Tiles;
        public int Width;
        public int Height;
        public int Layers;
        public int TileSize;
        public int LayerHeight;

        /// <summary>
        /// The lights drawn this frame.
        /// </summary>
        public List<pLight> Lights = new List<pLight>();

        /// <summary>
        /// The map's own lights, kept by pEngine.Particles.Update while it adds particle lights
        /// to Lights for a frame.
        /// </summary>
        public List<pLight> OtherLights;

        public pMap(int width, int height, int layers, int tileSize, int layerHeight)
        {
            Width = width;
            Height = height;
            Layers = layers;
            TileSize = tileSize;
            LayerHeight = layerHeight;
            Tiles = new pTile[width, height, layers];
        }

        public void Fill(pTile tile, int layer)
        {
            Rect(tile, 0, 0, Width, Height, layer);
        }

        public void Rect(pTile tile, int x, int y, int w, int h, int layer)
        {
            for (int i = x; i < x + w; i++)
                for (int j = y; j < y + h; j++)
                    Tiles[i, j, layer] = tile;
        }

        public void Add(pLight light)
        {
            Lights.Add(light);
        }

        /// <summary>
        /// Makes each Blocker tile a static box in pEngine.Physics, so run it after the map's
        /// tiles are laid.
        /// </summary>
        public void InitPhysics()
        {
            for (int l = 0; l < Layers; l++)
                for (int x = 0; x < Width; x++)
                    for (int y = 0; y < Height; y++)
                    {
                        if (Tiles[x, y, l] == null || !Tiles[x, y, l].Blocker)
                            continue;
                        pBoxBody body = new pBoxBody(TileSize, TileSize, 1.0f);
                        body.IsStatic = true;
                        body.Position = new Maths.pVec2(x * TileSize + TileSize / 2, y * TileSize + TileSize / 2);
                        new pBoxGeom(body);
                    }
        }
    }
}
