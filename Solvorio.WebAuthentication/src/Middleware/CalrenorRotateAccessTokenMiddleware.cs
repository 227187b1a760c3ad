/*
 * Sets the access manager's current user from the request's auth repository. For an authenticated
 * request with a found user and a nonzero application timer, it returns a newly generated token in
 * the Authorization response header, then passes the request on.
 */
using System.Threading.Tasks;

using Microsoft.AspNetCore.Http;

using Solvorio.AccessControl;
using Solvorio.WebAuthentication.Repositories;

namespace Solvorio.WebAuthentication.Middleware
{
    public class CalrenorRotateAccessTokenMiddleware
    {
        private readonly RequestDelegate _next;

        public CalrenorRotateAccessTokenMiddleware(RequestDelegate next)
        {
            _next = next;
        }

        
        public async Task InvokeAsync(HttpContext context, IAuthRepository authRepository)
        {
            // The request runs as its token's user (the repository is the request's one), as none when it is refused.
            CAppUser findUser = AccessMgr.Instance().CurrentUser = authRepository.CurrentUser;
            if (context?.User?.Identity?.IsAuthenticated == true && findUser != null && AccessMgr.Instance().UserApplicationTimer != 0)
            {
                // Cross-origin browser scripts can read Authorization only when it is listed here.
                context?.Response?.Headers?.Append("Access-Control-Expose-Headers", "Authorization");
                context?.Response?.Headers?.Append("Authorization", authRepository.GenerateToken(findUser));
            }
            // Headers are added before this call because they cannot change once the response has
            // started.
            await _next.Invoke(context!);
        }

    }
}
