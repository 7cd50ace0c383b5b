/*
 * Immutable settings record holding one host, two ports, two user names and a single password
 * shared by both.
 */
using System.ComponentModel.DataAnnotations;

namespace Milaro.Plugin.TI.Services.Ti.Kim.Domain;

public record KimConfiguration(
    string Host,
    int Pop3Port,
    string Pop3UserName,
    int SmtpPort,
    string SmtpUserName,
    string Password
);
