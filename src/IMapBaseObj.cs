/*
 * Map object contract: show from a cell record and move state, or hide.
 */
using GKClient;
using UnityEngine;

public interface IMapBaseObj  
{
    void Show(MapCellVO vo, int moveState);

    void Hide();

}
