/*
 * Hero list for the bag screen, with all of its behaviour coming from UIHeroListController.
 */
using FennoDex.UI;
using FennoDex.Application;
using UnityEngine;

public class UIBagHeroListController : UIHeroListController
{
}
