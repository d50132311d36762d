// Keys of the iOS share and ads plug-ins; EasySDK.SSWSdkConfig rewrites these lines.
#import <Foundation/Foundation.h>

NSString *umengAppKey = @"";
NSString *weixinAppId = @"";
NSString *weixinAppSecret = @"";
NSString *qqAppId = @"";
NSString *qqAppSecret = @"";
NSString *shareTitle = @"";
NSString *shareUrl = @"";
NSString *adsMogokey = @"";
