/*
 * Declares an empty sign-in gift panel on the UIBoxBase panel base.
 */
using UnityEngine;
public class DailySignGiftPanel : UIBoxBase {

    

}
