/*
 * Drives the look of one placement grid tile: its background material, an overlay showing whether
 * a tower may be placed, a drag-selection effect and a preview of a tower. SetTileType picks the
 * background per grid type and creates or destroys a purchase mesh child. SetRender switches the
 * overlay and effect, and the wave line for GridPosition.x through EndlessWaveLineManager.
 * SetTowerVirtualshadow picks the preview's texture, scale and offset from the tower name prefix,
 * using the shader property name that Start assigns.
 */
using Core.Utilities;
using System;
using TowerDefense.Level;
using UnityEngine;
using Vector3 = UnityEngine.Vector3;
namespace TowerDefense.UI.HUD
{
    public class PlacementTile : MonoBehaviour
    {
        public Material emptyMaterial;
        public Material filledMaterial;

        // 背景地砖
        public Renderer tileRenderer;
        public Material waitBuyMat;
        public Material openMat;
        public Material destroyedMat;

        // 地砖上面一层 主要用于放置威力塔的时候 显示颜色
        public Renderer canPlaceRenderer;
        public Material canPlaceMat;
        public Material canNotPlaceMat;

        public Material selectMat;

        //开始购买地砖粒子特效
        public ParticleSystem myOpenPS;
        //放置威力塔粒子特效
        public ParticleSystem myPutPS;

        public GameObject myDragSelectPS;

        public Renderer towerVSRenderer;

        public Material towerVSMat;


        public Texture fire;

        public Texture wood;

        public Texture water;

        /// <summary>
        /// Set from outside; only its x is read, to choose the wave line in SetRender.
        /// </summary>
        public IntVector2 GridPosition { get; set; }

        /// <summary>
        /// Each scale below is used together with the offset of the same element in
        /// SetTowerVirtualshadow: fire, wood or water.
        /// </summary>
        private Vector3 fireScale = new Vector3(1f,1f,1f);

        private Vector3 woodScale = new Vector3(0.8f, 1.12f, 1f);

        private Vector3 waterScale = new Vector3(1.55f,1.35f,1f);

        private Vector3 fireOffectp = new Vector3(-0.05f,0f,0.15f);

        private Vector3 woodOffectp = new Vector3(0f, 0f, 0.3f);

        private Vector3 waterOffectp = new Vector3(0f, 0f, 0.47f);

        /// <summary>
        /// Only Filled and Empty change anything, and a missing renderer or material leaves the
        /// current one. The material asset is assigned through sharedMaterial.
        /// </summary>
        public void SetState(PlacementTileState newState)
        {
            switch (newState)
            {
                case PlacementTileState.Filled:
                    if (tileRenderer != null && filledMaterial != null)
                    {
                        tileRenderer.sharedMaterial = filledMaterial;
                    }

                    break;

                case PlacementTileState.Empty:
                    if (tileRenderer != null && emptyMaterial != null)
                    {
                        tileRenderer.sharedMaterial = emptyMaterial;
                    }
                    break;
            }
        }

        public void SetRender(bool isOn,string towerName)
        {
            // Values are written only when they differ from the current state.
            if (canPlaceRenderer.enabled != isOn)
            {
                canPlaceRenderer.enabled = isOn;
            }


            if (myDragSelectPS.activeSelf != isOn)
            {

                myDragSelectPS.SetActive(isOn);
            }
            // Example: SetRender(true, "") turns on the overlay and effect but leaves the wave
            // line as it was. SetRender(false, name) hides the preview and the wave line whatever
            // the name.
            if (isOn &&towerName!="")
            {
                EndlessWaveLineManager.instance.SetWaveLineShow(GridPosition.x,true);
            }
            else
            {
                if (!isOn)
                {
                    towerVSRenderer.enabled = false;
                    EndlessWaveLineManager.instance.SetWaveLineShow(GridPosition.x, false);
                }
            }
        }

        public void SetWarning(bool isOn)
        {
            // Unlike the sharedMaterial writes elsewhere, Unity's material property gives this
            // renderer its own material instance.
            canPlaceRenderer.material =  isOn ? canNotPlaceMat : canPlaceMat;
        }

        /// <summary>
        /// Matching is by prefix. A name with none of the three prefixes leaves the preview's
        /// visibility, texture and transform as they were. The texture is set on the towerVSMat
        /// asset and not through the renderer, so it affects whatever uses that material.
        /// </summary>
        public void SetTowerVirtualshadow(string towerName)
        {
            if (towerName.StartsWith("GrowUpTower"))
            {
                if (!towerVSRenderer.enabled)
                {
                    towerVSRenderer.enabled = true;
                }
                    towerVSMat.SetTexture(shaderPropertyName,fire);
                    towerVSRenderer.transform.localScale = fireScale;
                    towerVSRenderer.transform.localPosition = fireOffectp;
            }
            else
            if (towerName.StartsWith("BlinkTower"))
            {
                if (!towerVSRenderer.enabled)
                {
                    towerVSRenderer.enabled = true;
                }
                    towerVSMat.SetTexture(shaderPropertyName, wood);
                    towerVSRenderer.transform.localScale = woodScale;
                    towerVSRenderer.transform.localPosition = woodOffectp;
            }
            else
            if (towerName.StartsWith("CopyCatTower"))
            {
                if (!towerVSRenderer.enabled)
                {
                    towerVSRenderer.enabled = true;
                }
                    towerVSMat.SetTexture(shaderPropertyName, water);
                    towerVSRenderer.transform.localScale = waterScale;
                    towerVSRenderer.transform.localPosition = waterOffectp;
            }
        }

        /// <summary>
        /// Assigned in Start; SetTowerVirtualshadow passes it to SetTexture.
        /// </summary>
        private string shaderPropertyName;
        private void Start()
        {
            shaderPropertyName = "_MainTex";
            // The preview stays hidden until SetTowerVirtualshadow enables it. SetRender(false,
            // ...) hides it again.
            towerVSRenderer.enabled = false;
        }


        /// <summary>
        /// A child made for EGridWaitBuy and destroyed on EGridOpen. It stays null for other types.
        /// </summary>
        private GameObject buyMesh;

        public GameObject BuyMesh
        {
            get { return buyMesh; }
        }

        public void SetTileType(PlacementGridType newtype)
        {
            switch (newtype)
            {
                case PlacementGridType.EGridWaitBuy:
                    // Loaded from Resources on each call, and each call adds another instance
                    // parented to this tile.
                    GameObject prefab = Resources.Load<GameObject>("Prefabs/BuyMesh");
                    buyMesh = Instantiate(prefab, transform);

                    if (tileRenderer != null && waitBuyMat != null)
                    {
                        tileRenderer.sharedMaterial = waitBuyMat;
                    }

                    break;
                case PlacementGridType.EGridOpen:
                    // When an EndlessLevelManager exists, an open tile hides its background
                    // renderer instead of switching it to openMat.
                    if (EndlessLevelManager.instanceExists)
                    {
                        tileRenderer.enabled = false;
                    }
                    else
                    {
                        if (tileRenderer != null && openMat != null)
                        {
                            tileRenderer.sharedMaterial = openMat;
                        }
                    }

                    // Resets the overlay to the can-place material.
                    SetWarning(false);
                    
                    if (buyMesh!=null)
                    {
                        Destroy(buyMesh);
                    }
                    
                    break;
                case PlacementGridType.EGridDestroyed:
                    if (tileRenderer != null && destroyedMat != null)
                    {
                        tileRenderer.sharedMaterial = destroyedMat;
                    }

                    break;
            }
        }

        /// <summary>
        /// Plays the open effect if one is assigned, then the purchase sound, then asks
        /// EndlessRandomTower to check money.
        /// </summary>
        public void BuyPs()
        {
            myOpenPS?.Play();
            AudioSourceManager.Ins.Play(AudioEnum.OpenTowerPlace);
            EndlessRandomTower.instance.CheckMoney();
        }

        public void PutPs()
        {
            myPutPS?.Play();
        }
    }
}
